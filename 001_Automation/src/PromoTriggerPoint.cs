using UnityEngine;

/// <summary>
/// Tracks visits to one page and fires after a random visit threshold passes a percent roll.
/// </summary>
public class PromoTriggerPoint
{
	/// <summary>
	/// promotionId识别触发点
	/// </summary>
	private string promoId;
	/// <summary>
	/// 页面titlename抬头
	/// </summary>
	private string pageName;
	/// <summary>
	/// 计数器计算
	/// </summary>
	private int counter;

	/// <summary>
	/// Threshold range is inclusive on both ends, e.g. min 3 and max 5 gives 3, 4 or 5.
	/// </summary>
	private int counterRandomMin;
	private int counterRandomMax;
	//随机计数器计算
	private int counterRandom;
	//概率
	private int probability;
	private bool enabled = true;

	//构造函数, 对应一个constructor
	public PromoTriggerPoint(string promoId, string pageName, int counterRandomMin, 
	int counterRandomMax, int probability)
	{
		this.promoId = promoId;
		this.pageName = pageName;
		this.counterRandomMin = counterRandomMin;
		this.counterRandomMax = counterRandomMax;
		this.probability = probability;
		this.counter = 0;
		//随机数
		this.counterRandom = Random.Range(counterRandomMin, counterRandomMax+1);
	}

	/// <summary>
	/// 获得Promo Id
	/// </summary>
	/// <returns>The promo identifier.</returns>
	public string GetPromoId()
	{
		return promoId;
	}

	/// <summary>
	/// 可用性设置
	/// </summary>
	/// <param name="value"><c>true</c> 是 <c>false</c> 不是.</param>
	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// 重新随机计数器阈值
	/// </summary>
	public void Reset()
	{
		//随机数
		counterRandom = Random.Range(counterRandomMin, counterRandomMax+1);
	}

	//逻辑处理部分
	public bool OnTrigger(string page)
	{
		// While disabled, visits are not counted.
		if(!enabled)
		{
			return false;
		}
		if(!this.pageName.Equals(page))
		{
			return false;
		}

		counter++;
		// A failed roll keeps the counter, so every later visit rolls again.
		if(counter >= counterRandom)
		{
			//随机出位数，0-99位置的数
			int randomNum = Random.Range(0, 100);
			//防止随机出来的比概率大
			if(randomNum < probability)
			{
				//初始化计数器
				counter = 0;
				//随机初始化
				counterRandom = Random.Range(counterRandomMin, counterRandomMax+1);
				// Reset only re-rolls the threshold and leaves the counter alone.
				return true;
			}
		}
		return false;

	}



}
