/*
 * Wraps one skill's SkillData; SkillsManager builds one per configured entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Skill
{
    public SkillData SkillData;
}
