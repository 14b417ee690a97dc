/*
 * Builds the skill list from the configuration's "skills" entries the first time it is needed,
 * then answers lookups by type or id and returns the full id list. Every public lookup goes
 * through the lazy Skills property, so the configuration must already be loaded before the first
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The skills of the configuration's "skills" list (id and type), read on first use.</summary>
public class SkillsManager : Manager<SkillsManager>
{
    private List<Skill> skills;

    private List<Skill> Skills
    {
        get
        {
            // The list is built once, and later reads return it without rereading the
            // configuration.
            if (skills == null)
            {
                skills = new List<Skill>();
                foreach (object entry in (List<object>)ConfigurationManager.Instance.Data["skills"])
                {
                    Dictionary<string, object> skillData = (Dictionary<string, object>)entry;
                    SkillData data = new SkillData();
                    data.ID = Convert.ToInt32(skillData["id"]);
                    // Enum.Parse throws when the type string names no SkillTypes member.
                    data.type = (Soccer.SkillTypes)Enum.Parse(typeof(Soccer.SkillTypes), (string)skillData["type"]);
                    skills.Add(new Skill { SkillData = data });
                }
            }
            return skills;
        }
    }

    public Skill GetSkillByType(Soccer.SkillTypes type)
    {
        // Find returns the first match, or null when no skill has that type.
        return Skills.Find(skill => skill.SkillData.type == type);
    }

    public Skill GetSkill(int id)
    {
        return Skills.Find(skill => skill.SkillData.ID == id);
    }

    public List<int> GetSkillIds()
    {
        return Skills.ConvertAll(skill => skill.SkillData.ID);
    }
}
