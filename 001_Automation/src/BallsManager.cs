/*
 * On Start, builds the ball list and the current ball from the configuration, then hands the
 * category bonus tables to BallsBonuses when that manager exists. The lookups afterwards only read
 * that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The balls of the configuration ("balls": each ball's id, category, the level the player holds, 0 when not
/// collected, and the cost of its next upgrade; "current": the ball the player plays with). Their categories'
/// bonuses ("ballCategoryBonuses") go to BallsBonuses.
/// </summary>
public class BallsManager : Manager<BallsManager>
{
    public BallObj CurrentBall;

    private List<BallObj> balls = new List<BallObj>();

    private void Start()
    {
        // Start may run before anything has loaded the configuration, so it loads it here; every
        // read below indexes Data directly.
        if (ConfigurationManager.Instance.Data == null)
        {
            ConfigurationManager.Instance.Load();
        }
        // A missing key or a wrong shape throws here: the casts expect a JSON object holding a
        // "list" array of objects.
        Dictionary<string, object> config = (Dictionary<string, object>)ConfigurationManager.Instance.Data["balls"];
        foreach (Dictionary<string, object> entry in (List<object>)config["list"])
        {
            BallObj ball = new BallObj();
            ball.BallData = new BallJsonData();
            // Numbers arrive as double, and Convert.ToInt32 rounds to even rather than truncating:
            // 2.5 gives 2 and 3.5 gives 4.
            ball.BallData.id = Convert.ToInt32(entry["id"]);
            // Enum.Parse is case-sensitive here, so the text must match a BallCategory name
            // exactly, such as "vip"; anything else throws.
            ball.BallData.category = (BallJsonData.BallCategory)Enum.Parse(typeof(BallJsonData.BallCategory), (string)entry["category"]);
            ball.Level = Convert.ToInt32(entry["level"]);
            ball.UpgradeCost = Convert.ToInt32(entry["upgradeCost"]);
            balls.Add(ball);
        }
        // Null when no ball has the "current" id, since List.Find returns the default value when
        // nothing matches.
        CurrentBall = GetBall(Convert.ToInt32(config["current"]));

        // Without a BallsBonuses manager the bonus tables are not read at all.
        BallsBonuses ballsBonuses = Manager<BallsBonuses>.Get();
        if (ballsBonuses != null)
        {
            Dictionary<BallJsonData.BallCategory, BallsBonuses.BallCategoryBonus> bonuses = new Dictionary<BallJsonData.BallCategory, BallsBonuses.BallCategoryBonus>();
            foreach (Dictionary<string, object> entry in (List<object>)ConfigurationManager.Instance.Data["ballCategoryBonuses"])
            {
                BallJsonData.BallCategory category = (BallJsonData.BallCategory)Enum.Parse(typeof(BallJsonData.BallCategory), (string)entry["category"]);
                // A repeated category overwrites the earlier entry, so the last one in the
                // configuration wins.
                bonuses[category] = new BallsBonuses.BallCategoryBonus(category,
                    Convert.ToSingle(entry["step"]),
                    Convert.ToSingle(entry["maxValue"]),
                    (BallsBonuses.BallBonusType)Enum.Parse(typeof(BallsBonuses.BallBonusType), (string)entry["prize"]),
                    ((List<object>)entry["levels"]).ConvertAll(Convert.ToSingle).ToArray(),
                    ((List<object>)entry["values"]).ConvertAll(Convert.ToSingle).ToArray());
            }
            ballsBonuses.Setup(bonuses);
        }
    }

    /// <summary>
    /// Returns a new list on each call, in configuration order; it is empty when no ball has the
    /// category.
    /// </summary>
    public List<BallObj> GetBallListByCategory(BallJsonData.BallCategory category)
    {
        return balls.FindAll(ball => ball.BallData.category == category);
    }

    public BallObj GetBall(int id)
    {
        return balls.Find(ball => ball.BallData.id == id);
    }

    /// <summary>
    /// A ball counts as collected once its level is above 0.
    /// </summary>
    public int GetCollectedBallsCount()
    {
        return balls.FindAll(ball => ball.Level > 0).Count;
    }
}
