using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillsManager : Manager<SkillsManager>
{
    public Skill GetSkillByType(Soccer.SkillTypes type)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public Skill GetSkill(int id)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public List<int> GetSkillIds()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
