public class ManagersAdder : UnityEngine.MonoBehaviour
{
    protected bool firstFrame = true, secondFrame;
    protected bool sendLevelStartedMsg;

    private void Awake()
    {
        sendLevelStartedMsg = false;
    }

    private void Start()
    {
        sendLevelStartedMsg = true;
    }

    private void Update()
    {
        // Initialize waits until this flag is set; Awake clears it first.
        if (sendLevelStartedMsg)
        {
            if (firstFrame)
            {
                firstFrame = false;
                secondFrame = true;
            }
            // Runs in the Update after the one that cleared firstFrame, so Initialize is called once,
            // a frame later.
            else if (secondFrame)
            {
                GameManager.Instance.Initialize();
                secondFrame = false;
            }
        }
    }
}
