/*
 * Bot difficulty names; BotProfileCreator looks up each bot's win rate under its name's text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Soccer.Soccer
{
    public enum AISkillLevel
    {
        very_easy,
        easy,
        medium,
        hard,
        very_hard,
        ultra_hard
    }
}
