/*
 * Holds one opponent's identity for a match, bot or human, with both a real and a fake-avatar id
 * and name. The constructor derives HasFakeAvatar from the fake avatar id, and SetupBotDifficulty
 * turns a difficulty string into an AI skill level.
 */
using Soccer;

public class OtherUserRepresentation
{
    public bool isBot;
    public bool HasFakeAvatar;

    public string UserId;
    public string FakeAvatarId;

    public string RealDisplayName;
    public string FakeAvatarDisplayName;

    public int Level;

    /// <summary>
    /// Keeps the enum's zero value unless SetupBotDifficulty is called.
    /// </summary>
    public Soccer.Soccer.AISkillLevel BotAiSkillLevel;

    public OtherUserRepresentation(bool isBot,
            string userId,
            string fakeAvatarId,
            string realDisplayName,
            string fakeAvatarDisplayName,
            int level)
    {
        this.isBot = isBot;
        this.UserId = userId;
        this.FakeAvatarId = fakeAvatarId;
        this.RealDisplayName = realDisplayName;
        this.FakeAvatarDisplayName = fakeAvatarDisplayName;
        this.Level = level;
        // A null or empty fake avatar id both count as no fake avatar.
        this.HasFakeAvatar = !string.IsNullOrEmpty(fakeAvatarId);
    }

    public void SetupBotDifficulty(string difficulty)
    {
        // Matching is exact and case-sensitive; any unknown, differently cased or null string
        // falls back to medium.
        switch (difficulty)
        {
            case "very_easy":
                BotAiSkillLevel = Soccer.Soccer.AISkillLevel.very_easy;
                break;
            case "easy":
                BotAiSkillLevel = Soccer.Soccer.AISkillLevel.easy;
                break;
            case "medium":
                BotAiSkillLevel = Soccer.Soccer.AISkillLevel.medium;
                break;
            case "hard":
                BotAiSkillLevel = Soccer.Soccer.AISkillLevel.hard;
                break;
            case "very_hard":
                BotAiSkillLevel = Soccer.Soccer.AISkillLevel.very_hard;
                break;
            case "ultra_hard":
                BotAiSkillLevel = Soccer.Soccer.AISkillLevel.ultra_hard;
                break;
            default:
                BotAiSkillLevel = Soccer.Soccer.AISkillLevel.medium;
                break;
        }
    }
}
