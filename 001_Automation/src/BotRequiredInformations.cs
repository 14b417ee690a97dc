/*
 * What a bot profile is built from: BotProfileCreator copies these into the bot's user data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotRequiredInformations
{
    public string botId;
    public string botName;
    public int botLevel;
    public string botCountryCode;
    public int botLastMatchScore;
    public Soccer.Soccer.AISkillLevel botDifficulty;
    public int ballId;
}
