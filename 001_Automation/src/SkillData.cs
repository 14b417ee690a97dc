/*
 * Holds a skill's numeric id and its Soccer.SkillTypes value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillData
{
    public int ID;
    public Soccer.SkillTypes type;
}
