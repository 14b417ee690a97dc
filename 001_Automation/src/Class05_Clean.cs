/*
 * Works out a bonus for each ball category from the summed levels of the player's balls, using a
 * banded rate table and a clamp, and serves those values, perk icons and localized texts. Setup
 * stores the category table and at once calls UpdateBonuses, which rebuilds the cached values that
 * every getter reads, so getters return 0 or null before Setup. ChatManager copies config into
 * static chat flags in RefreshActiveFlags and filters derisive chat IDs after a match.
 * InitializeRewardChat decides whether local chat is on and attaches a BotChatAI in bot matches,
 * which Update then polls each frame while ChatActive is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using soccer;



public class BallsBonuses : Manager<BallsBonuses>
{
	/// <summary>
	/// One category's rate table: values[k] is the bonus per level for summed levels between
	/// levels[k-1] and levels[k], and values past the last threshold use one extra entry.
	/// </summary>
	public class BallCategoryBonus
	{
		public BallJsonData.BallCategory category;

		public float step;

		public float maxValue;

		public BallBonusType prize;

		/// <summary>
		/// Thresholds on the summed ball level; band widths are levels[k] minus levels[k-1], so
		/// they are read as ascending.
		/// </summary>
		public float[] levels;

		public float[] values;

		public BallCategoryBonus(BallJsonData.BallCategory category, float step, float maxValue, BallBonusType prize, float[] levels, float[] values)
		{
			this.category = category;
			this.step = step;
			this.maxValue = maxValue;
			this.prize = prize;
			this.levels = levels;
			this.values = values;
		}
	}

	/// <summary>
	/// The numeric value of a prize indexes perkIcons, and its lowercased name builds localization
	/// keys.
	/// </summary>
	public enum BallBonusType
	{
		none,
		coins,
		xp,
		loss,
		winnings
	}

	public class BallBonusTexts
	{
		public string title;

		public string description;

		public string perk;
	}

	[SerializeField]
	private Sprite[] perkIcons;

	private Dictionary<BallJsonData.BallCategory, BallCategoryBonus> allBonusesByCategory;

	/// <summary>
	/// Cache filled by UpdateBonuses; a category is present only if it has an entry in
	/// allBonusesByCategory.
	/// </summary>
	private Dictionary<BallJsonData.BallCategory, float> ballBonusesValues = new Dictionary<BallJsonData.BallCategory, float>();

	public void Setup(Dictionary<BallJsonData.BallCategory, BallCategoryBonus> allBonusesByCategory)
	{
		this.allBonusesByCategory = allBonusesByCategory;
		UpdateBonuses();
	}

	public void UpdateBonuses()
	{
		if (ballBonusesValues == null)
		{
			ballBonusesValues = new Dictionary<BallJsonData.BallCategory, float>();
		}
		else
		{
			ballBonusesValues.Clear();
		}
		// Only category values 0 to 3 are computed, cast straight from the loop index.
		for (int i = 0; i <= 3; i++)
		{
			BallJsonData.BallCategory ballCategory = (BallJsonData.BallCategory)i;
			if (!allBonusesByCategory.ContainsKey(ballCategory))
			{
				continue;
			}
			float num = 0f;
			int num2 = 0;
			BallCategoryBonus ballCategoryBonus = allBonusesByCategory[ballCategory];
			List<BallObj> ballListByCategory = Manager<BallsManager>.Get().GetBallListByCategory(ballCategory);
			for (int j = 0; j < ballListByCategory.Count; j++)
			{
				num2 += ballListByCategory[j].Level;
			}
			// Example: levels {10,20}, values {1,2,3}, summed level 25 gives 10*1 at k=0, then at
			// the last k adds (20-10)*2 plus (25-20)*3, so 45. A summed level of 15 gives 10 plus
			// (15-10)*2 and breaks, so 25.
			for (int k = 0; k < ballCategoryBonus.levels.Length; k++)
			{
				if (num2 < ballCategoryBonus.levels[k])
				{
					if (k == 0)
					{
						float num3 = (float)num2 * ballCategoryBonus.values[k];
						num += num3;
					}
					else
					{
						float num4 = (float)(num2 - ballCategoryBonus.levels[k - 1]) * ballCategoryBonus.values[k];
						num += num4;
					}
					break;
				}
				if (k == ballCategoryBonus.levels.Length - 1)
				{
					// Past the last threshold, so values must hold one more entry than levels.
					float num5 = (ballCategoryBonus.levels[k] - (k > 0 ? ballCategoryBonus.levels[k - 1] : 0f)) * ballCategoryBonus.values[k];
					float num6 = (float)(num2 - ballCategoryBonus.levels[k]) * ballCategoryBonus.values[k + 1];
					num += num5;
					num += num6;
					// k is the last index here, so this ends the loop.
					continue;
				}
				float num7 = (ballCategoryBonus.levels[k] - (k > 0 ? ballCategoryBonus.levels[k - 1] : 0f)) * ballCategoryBonus.values[k];
				num += num7;
			}
			// A non-negative maxValue clamps into [0, maxValue]; a negative one clamps into
			// [maxValue, 0], so with maxValue -5 a sum of -8 is stored as -5.
			if (ballCategoryBonus.maxValue >= 0f)
			{
				ballBonusesValues[ballCategory] = Mathf.Clamp(num, 0f, ballCategoryBonus.maxValue);
			}
			else if (ballCategoryBonus.maxValue <= 0f)
			{
				ballBonusesValues[ballCategory] = Mathf.Clamp(num, ballCategoryBonus.maxValue, 0f);
			}
		}
	}

	public BallCategoryBonus GetBallCategoryBonusDescription(BallJsonData.BallCategory category)
	{
		if (allBonusesByCategory == null || !allBonusesByCategory.ContainsKey(category))
		{
			return null;
		}
		return allBonusesByCategory[category];
	}

	/// <summary>
	/// Returns null when there is no table entry or perkIcons has no slot at the prize index.
	/// </summary>
	public Sprite GetBallCategoryBonusSprite(BallJsonData.BallCategory category)
	{
		if (allBonusesByCategory == null || !allBonusesByCategory.ContainsKey(category))
		{
			return null;
		}
		int num = (int)allBonusesByCategory[category].prize;
		if (perkIcons == null || perkIcons.Length <= num)
		{
			return null;
		}
		return perkIcons[num];
	}

	public float GetBallCategoryBonusValue(BallJsonData.BallCategory category)
	{
		if (ballBonusesValues == null || !ballBonusesValues.ContainsKey(category))
		{
			return 0f;
		}
		return ballBonusesValues[category];
	}

	/// <summary>
	/// Returns the value of the first category met while enumerating the table whose prize matches;
	/// other categories with the same prize are ignored.
	/// </summary>
	public float GetBallBonusValueByType(BallBonusType bonusType)
	{
		if (bonusType == BallBonusType.none || allBonusesByCategory == null || ballBonusesValues == null)
		{
			return 0f;
		}
		foreach (KeyValuePair<BallJsonData.BallCategory, BallCategoryBonus> pair in allBonusesByCategory)
		{
			if (pair.Value.prize == bonusType && ballBonusesValues.ContainsKey(pair.Value.category))
			{
				return ballBonusesValues[pair.Value.category];
			}
		}
		return 0f;
	}

	/// <summary>
	/// Needs both a table entry and a computed value, else null.
	/// </summary>
	public BallBonusTexts GetBallCategoryBonusTexts(BallJsonData.BallCategory category)
	{
		if (allBonusesByCategory == null || !allBonusesByCategory.ContainsKey(category) || ballBonusesValues == null || !ballBonusesValues.ContainsKey(category))
		{
			return null;
		}
		BallCategoryBonus ballCategoryBonus = allBonusesByCategory[category];
		float num = ballBonusesValues[category];
		BallBonusTexts ballBonusTexts = new BallBonusTexts();
		ballBonusTexts.perk = LocalizationManager.Instance.GetLocaleString("balls_" + ballCategoryBonus.prize.ToString().ToLower() + "_bonus");
		// "$" becomes the current value, then every "-" is removed, so a negative bonus reads
		// without its sign.
		ballBonusTexts.perk = ballBonusTexts.perk.Replace("$", num.ToString()).Replace("-", string.Empty);
		ballBonusTexts.description = LocalizationManager.Instance.GetLocaleString("balls_" + ballCategoryBonus.prize.ToString().ToLower() + "_bonus_descr");
		// The description shows the step field, not the computed value.
		ballBonusTexts.description = ballBonusTexts.description.Replace("$", ballCategoryBonus.step.ToString());
		ballBonusTexts.title = LocalizationManager.Instance.GetLocaleString("balls_" + ballCategoryBonus.prize.ToString().ToLower() + "_bonus_title");
		return ballBonusTexts;
	}
}
public class ChatManager : Manager<ChatManager>
{
	public enum ChatCategories
	{
		chat_fk = 11,
		chat_sr = 22,
		emoticon = 33
	}

	/// <summary>
	/// These numbers are what NoDerisionChat entries are compared against.
	/// </summary>
	public enum ChatIDs
	{
		invalid = -1,
		chat_fk_1 = 1,
		chat_fk_2 = 2,
		chat_fk_3 = 3,
		chat_fk_4 = 4,
		chat_fk_5 = 5,
		chat_fk_6 = 6,
		chat_sr_1 = 51,
		chat_sr_2 = 52,
		chat_sr_3 = 53,
		chat_sr_4 = 54,
		chat_sr_5 = 55,
		chat_sr_6 = 56,
		emoticon_1 = 100,
		emoticon_2 = 101,
		emoticon_3 = 102,
		emoticon_4 = 103,
		emoticon_5 = 104
	}

	/// <summary>
	/// Set by InitializeRewardChat for each match.
	/// </summary>
	public static bool LOCAL_CHAT_ENABLED = false;

	public static bool chatOnlyForFriends = false;

	public static bool chatForSpecificGameplay = false;

	public static bool noDerisionFilterActive = true;

	private UIManager uiMng;

	private bool rematchPlayerRequested;

	private BotChatAI botChatAI;

	public bool ChatActive;

	/// <summary>
	/// The ID passes unchanged if the filter is off, the match has no end status yet, the opponent
	/// is a friend, or the config list is empty; otherwise a listed ID becomes invalid.
	/// </summary>
	public ChatIDs GetFilteredChatId(ChatIDs receivedChatId)
	{
		if (!noDerisionFilterActive)
		{
			return receivedChatId;
		}
		if (ServerConnection.Instance.CurrentEndGameStatus.status == ServerConnection.EndGameStatus.None)
		{
			return receivedChatId;
		}
		if (TurnManager.Instance.RealOpponentId != null && Manager<PlayWithFriendsManager>.Get().GetFriend(TurnManager.Instance.RealOpponentId) != null)
		{
			return receivedChatId;
		}
		int[] array = ConfigurationManager.Instance.NoDerisionChat();
		if (array == null || array.Length <= 0)
		{
			return receivedChatId;
		}
		if (Array.Exists(array, (int e) => e == (int)receivedChatId))
		{
			return ChatIDs.invalid;
		}
		return receivedChatId;
	}


	public void RefreshActiveFlags()
	{
		chatOnlyForFriends = ConfigurationManager.Instance.MiniChatEnabledForFriendsOnly();
		noDerisionFilterActive = ConfigurationManager.Instance.NoDerisionChatEnabled();
	}

	/// <summary>
	/// botChatAI is cleared first so a bot from an earlier match stops answering if this match gets
	/// none.
	/// </summary>
	public void InitializeRewardChat()
	{
		botChatAI = null;
		// In friends-only mode, an unknown or non-friend opponent turns chat off and skips the
		// bot.
		if (chatOnlyForFriends && (TurnManager.Instance.RealOpponentId == null || Manager<PlayWithFriendsManager>.Get().GetFriend(TurnManager.Instance.RealOpponentId) == null))
		{
			LOCAL_CHAT_ENABLED = false;
			return;
		}
		LOCAL_CHAT_ENABLED = true;
		// The bot is set up only in bot matches that are not the first match after the tutorial.
		if (!GameManager.BotEnabled || FakeServer.Instance.firstMatchAfterTutorial)
		{
			return;
		}
		rematchPlayerRequested = false;
		// Reuses an existing BotChatAI on this object before adding a new one.
		botChatAI = GetComponent<BotChatAI>();
		if (botChatAI == null)
		{
			botChatAI = base.gameObject.AddComponent<BotChatAI>();
		}
		botChatAI.Initialize();
	}

	public void NotifyPlayerRematchRequested()
	{
		rematchPlayerRequested = true;
	}

	public void NotifyBotChat(int chatMessage)
	{
		// The Unity bool conversion treats a destroyed component as absent.
		if ((bool)botChatAI)
		{
			botChatAI.SetLastPlayerMessage(chatMessage);
			botChatAI.SetResponseTimer();
		}
	}

	/// <summary>
	/// Picks ChatIDs names containing the category name, so chat_fk yields chat_fk_1 to chat_fk_6.
	/// </summary>
	public List<string> GetPhrasesList(ChatCategories cat)
	{
		string[] names = Enum.GetNames(typeof(ChatIDs));
		List<string> list = new List<string>();
		for (int i = 0; i < names.Length; i++)
		{
			if (names[i].Contains(cat.ToString()))
			{
				list.Add(names[i]);
			}
		}
		return list;
	}

	private void UpdateBotChat()
	{
		// Bot chat stops once the player has asked for a rematch.
		if (rematchPlayerRequested || !(bool)botChatAI || !botChatAI.CanBotChat)
		{
			return;
		}
		// The second argument is true when the game was not won.
		soccer.chat_message_notification chatMessage = botChatAI.GetChatMessage(GameManager.Instance.CurrentGameplay, !ServerConnection.Instance.CurrentEndGameStatus.GetGameWon());
		if (chatMessage != null)
		{
			ServerConnection.Instance.OnBotChat(chatMessage);
		}
	}

	/// <summary>
	/// Hides the base Awake but still runs it.
	/// </summary>
	private new void Awake()
	{
		base.Awake();
	}

	private void Update()
	{
		if (!ChatActive)
		{
			return;
		}
		// Bot polling waits until a UIManager instance exists.
		if (uiMng == null)
		{
			uiMng = UIManager.Instance;
			if (uiMng == null)
			{
				return;
			}
		}
		UpdateBotChat();
	}

}
