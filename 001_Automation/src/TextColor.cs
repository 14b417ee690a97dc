/*
 * Copies the public textColor onto the sibling Text component every frame, so changes made at
 * runtime show immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColor : MonoBehaviour
{
    private Text m_pText;
    private Color m_kOldColor;
    public Color textColor = Color.white;

    private void Start()
    {
        this.m_pText = base.GetComponent<Text>();
    }

    private void Update()
    {
        this.m_pText.color = this.textColor;
    }
}
