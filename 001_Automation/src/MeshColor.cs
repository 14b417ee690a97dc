/*
 * Tints the attached MeshRenderer through a MaterialPropertyBlock, writing _Color into the shader
 * property named by _ColorPropertyKeywordName in Start and again every frame in Update, so edits
 * to either field show on the next frame.
 */
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(MeshRenderer))]
public class MeshColor : MonoBehaviour
{
    private MeshRenderer m_pMesh;
    private MaterialPropertyBlock m_kBlock;
    public string _ColorPropertyKeywordName = "_TintColor";
    public Color _Color = Color.white;

    // Use this for initialization
    void Start()
    {
        m_pMesh = GetComponent<MeshRenderer>();
        m_kBlock = new MaterialPropertyBlock();
        m_kBlock.SetColor(this._ColorPropertyKeywordName, this._Color);
        this
            .m_pMesh
            .SetPropertyBlock(this.m_kBlock);
    }

    void Update()
    {
        // Update does nothing until Start has fetched the renderer.
        if (null == m_pMesh) { return; }
        if (null == m_kBlock) { m_kBlock = new MaterialPropertyBlock(); }

        this.m_kBlock.SetColor(this._ColorPropertyKeywordName, this._Color);
        this
            .m_pMesh
            .SetPropertyBlock(this.m_kBlock);
    }
}
