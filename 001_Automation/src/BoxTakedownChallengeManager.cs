/*
 * Runs a box knock-down minigame: it picks box-set prefabs by name from the minigame config,
 * spawns them, and judges each shot by one of three rule types. OnShotStart resets per-shot flags
 * and turns the ball's collider off. FixedUpdate then sweeps rays along the ball's path and, on
 * the first box contact, snaps the ball there and turns the collider back on. A box hit starts one
 * settle coroutine, which waits for boxes to stop, ends the shot as a hit or a miss and may ask
 * for a new set. Landed boxes report through OnBoxOnGround to CheckStatus, which scores and
 * decides wins and losses, while Update builds requested sets and shows delayed losses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Soccer;
using UnityEngine;

public class BoxTakedownChallengeManager : Manager<BoxTakedownChallengeManager>
{
	/// <summary>
	/// Read from the config in Configure, the rule type selects the branch in CheckStatus and how
	/// OnShotMiss reacts when lives run out.
	/// </summary>
	public enum BoxTakedownRuleType
	{
		TakeAllDown,
		KeepRedsUp,
		Points
	}

	[SerializeField]
	private float bouncinessCoeff = 0.85f;
	[SerializeField]
	private List<GameObject> boxesSetPrefab;
	[SerializeField]
	private Transform boxesSetContainer;
	[SerializeField]
	private GameObject goalObj;
	[SerializeField]
	private GameObject playingEntityObj;
	[SerializeField]
	private ParticleSystem hitEffect;
	/// <summary>
	/// Resolved from playingEntityObj in Configure and used by nearly every method, so Configure
	/// must run before StartChallenge and before any shot or hit callback.
	/// </summary>
	private IBoxTakedownPlayableEntity playingEntity;
	private ParticleSystem cachedHitEffect;

	private GameObject currentBoxSet;
	/// <summary>
	/// Index into the config's boxTakedownSets; -1 until Configure draws a random start.
	/// </summary>
	private int currentSetIndex = -1;
	private bool challengeOngoing;
	/// <summary>
	/// Non-null while EnabledDelayed runs; there is at most one per shot, because OnBoxHit starts
	/// it only when this is null and the coroutine clears it itself.
	/// </summary>
	private Coroutine activeCoroutine;
	/// <summary>
	/// Set by CheckStatus when a red box falls during the settle coroutine, so the coroutine ends
	/// that shot as a miss and the shot ends only once.
	/// </summary>
	private bool redFellThisShot;
	/// <summary>
	/// Boxes of the current set that can still score, with bases removed; a box leaves the list
	/// when it reports reaching the ground.
	/// </summary>
	private List<MinigameBox> activeBoxes;
	/// <summary>
	/// Boxes hit while off the ground this shot, in hit order; EnabledDelayed reads the first entry
	/// to decide whether the shot was a miss.
	/// </summary>
	private List<MinigameBox> hittedBoxes = new List<MinigameBox>();
	/// <summary>
	/// Boxes that OnBoxHit made kinematic for the rest of the shot; OnShotStart makes them dynamic
	/// again.
	/// </summary>
	private List<MinigameBox> markedBoxes = new List<MinigameBox>();
	/// <summary>
	/// Arms the delayed lose check in Update, which fires only once lastLoseReason also has a
	/// value.
	/// </summary>
	private bool shouldCheckLoseCondition;
	private UIContinuePlayPanel.LoseReason? lastLoseReason;
	private float currentWaitTime;
	
	private float waitTimeBeforeRespawn = 0.8f;
	private float checkLoseConditionWaitTime = 0.2f;

	/// <summary>
	/// These flags make WinFeedback, LoseFeedback and LoseFeedbackWithText act only once; Configure
	/// and OnTryAgain reset them.
	/// </summary>
	private bool lastWon;
	private bool lastLost;
	private bool lastLoseNotice;

	public int Points { get; private set; }

	public bool LastLost
	{
		// Also true after the red-box notice, so ProcessPoint stops scoring as soon as that notice
		// appears, before the continue panel shows.
		get { return lastLost || lastLoseNotice; }
	}

	private BoxTakedownRuleType currentRuleType;

	public BoxTakedownRuleType CurrentRuleType
	{
		get { return currentRuleType; }
	}

	/// <summary>
	/// Set by InstantiateNewSet and consumed by the next Update, so a new set appears a frame after
	/// the request.
	/// </summary>
	private bool shouldSpawnSet;

	private int prefabIndex =0;

	private MiniGameData minigameData;

	/// <summary>
	/// Resets the per-challenge state and calls the entity's OnChallengeStarting. The index drawn
	/// here is not the first set shown, because StartChallenge calls InstantiateNewSet, which moves
	/// on from it. Example with useSequence and 4 sets: Configure draws 3, then StartChallenge
	/// wraps it to 0.
	/// </summary>
	public void Configure(MiniGameData minigameData)
	{
		lastLoseReason = null;

		playingEntity = playingEntityObj.GetComponent<IBoxTakedownPlayableEntity>();
		
		prefabIndex = 0;

		this.minigameData = minigameData;
		this.currentRuleType = minigameData.boxTakedownConfig.RuleType;

		this.activeCoroutine = null;
		shouldCheckLoseCondition = false;
		
		challengeOngoing = true;
		lastWon = false;
		lastLost = false;
		lastLoseNotice = false;
		Points = 0;
		
		currentSetIndex= UnityEngine.Random.Range(0, minigameData.boxTakedownConfig.boxTakedownSets.Count);

		playingEntity.OnChallengeStarting();
	}
	
	/// <summary>
	/// Requests a set, hides the goal and activates this object; the set itself is built in the
	/// next Update, since InstantiateNewSet only raises shouldSpawnSet.
	/// </summary>
	public void StartChallenge()
	{
		InstantiateNewSet(false);
		goalObj.SetActive(false);
		
		this.gameObject.SetActive(true);
		if (currentBoxSet != null)
		{
			currentBoxSet.SetActive(true);
		}
		
		this.playingEntity.OnChallengeStart();
	}

	/// <summary>
	/// Stops per-frame work, shows the goal again, destroys the current set and stops the
	/// score-notice coroutines on the in-game page.
	/// </summary>
	public void EndChallenge()
	{
		if (challengeOngoing)
		{
			challengeOngoing = false;
		}

		shouldCheckLoseCondition = false;

		goalObj.SetActive(true);
		
		FreeCurrentSet();
		
		playingEntity.OnChallengeEnded();

		UIRoot.Instance.IngamePage.scorePlusContainer.StopAllCoroutines();

	}

	/// <summary>
	/// Called for each box contact. The first-hit flag passed to the entity stays true until an
	/// off-ground box is hit, so hits on grounded boxes keep it true.
	/// </summary>
	public void OnBoxHit(Collision collision, MinigameBox box)
	{
		playingEntity.OnBoxHit(collision, box, hittedBoxes.Count == 0);
		
		// The first contact of a shot starts the settle coroutine, and later contacts reuse it.
		if (activeCoroutine == null)
		{
			activeCoroutine = StartCoroutine(EnabledDelayed());
		}
		
		GameAudioManager.Instance.PlaySound("rebound", 0.5f);
		GameAudioManager.Instance.PlaySound("wall_impact", 0.5f);
		
		// On the first off-ground hit, each ShouldntFall box lying more than 0.6 units below the
		// hit box is frozen, along with every non-base box within 5 units beneath it; they stay
		// frozen until the next OnShotStart. Example: hit box at y 2.0 and red box at y 1.2 give a
		// difference of 0.8, which is over 0.6, so the red box freezes.
		if (hittedBoxes.Count == 0)
		{
			for (int i = 0; i < activeBoxes.Count; i++)
			{
				if (activeBoxes[i].ShouldntFall && box.transform.position.y - activeBoxes[i].transform.position.y > 0.6f)
				{
					activeBoxes[i].SetKinematic(true);
					markedBoxes.Add(activeBoxes[i]);

					RaycastHit[] sender = Physics.RaycastAll(
						activeBoxes[i].transform.position,
						Vector3.down,
						5.0f,
						LayerMask.GetMask("Hittable")
					);

					for (int j = 0; j < sender.Length; j++)
					{
						if (sender[j].collider.isTrigger)
						{
							continue;
						}
						
						MinigameBox nextBox = sender[j].collider.gameObject.GetComponent<MinigameBox>();
						if (nextBox != null && nextBox.IsBase==false)
						{
							nextBox.SetKinematic(true);
							markedBoxes.Add(nextBox);
						}
					}
				}
			}
			
		}

		// Unlike the hittedBoxes test above, firstHitThisShot clears after any contact, so the
		// shake and the hit effect play once per shot.
		if (firstHitThisShot)
		{
			Manager<GameplayManager>.Get().GetStateData().cameraManager.shake.RandomShake(0.12f,4, 0.3f);

			if (this.cachedHitEffect == null)
			{
				cachedHitEffect = Instantiate(hitEffect, this.transform);
			}
			
			cachedHitEffect.transform.position = playingEntity.GetPreviousEntityPosition();
			cachedHitEffect.transform.rotation = box.transform.rotation;
			cachedHitEffect.Play();
			
		}

		// Boxes already on the ground aren't recorded, so hitting a fallen box doesn't stop
		// EnabledDelayed from counting the shot as a miss.
		if (!box.IsOnGround)
		{
			hittedBoxes.Add(box);
		}
		firstHitThisShot = false;
	}
	
	/// <summary>
	/// Only boxes still in activeBoxes are passed on, so each box, and never a base, reaches
	/// CheckStatus at most once.
	/// </summary>
	public void OnBoxOnGround(MinigameBox box)
	{
		if (activeBoxes != null && activeBoxes.Contains(box))
		{
			activeBoxes.Remove(box);
			CheckStatus(box);
		}
	}

	/// <summary>
	/// Ends a shot as a miss. With a life limit it takes a life; at zero lives TakeAllDown arms the
	/// delayed lose check and KeepRedsUp settles stars through CheckStatus(null), while Points gets
	/// no special handling. It then ends the shot on the entity and raises OnShotEnded, as a normal
	/// end in EnabledDelayed does.
	/// </summary>
	public void OnShotMiss()
	{
		if (minigameData.useLifesLimit)
		{
			UIRoot.Instance.IngamePage.UpdateLifes(-1);
			
			if (Manager<GameplayManager>.Get().GetStateData().miniGameData.lifesRemaining <= 0)
			{
				if (currentRuleType == BoxTakedownRuleType.TakeAllDown)
				{
					lastLoseReason = UIContinuePlayPanel.LoseReason.LifeLimit;
					shouldCheckLoseCondition = true;
					currentWaitTime = 0;
				}else if (currentRuleType == BoxTakedownRuleType.KeepRedsUp)
				{
					CheckStatus(null);
				}
			}else if (currentRuleType == BoxTakedownRuleType.TakeAllDown)
			{
				UIRoot.Instance.IngamePage.UpdateTexts();
			}
		}
		
		playingEntity.OnShotEnded();
		// The ball is back on its kick spot: the sweep goes on from there, not back across a box to it.
		previousEntityPosition = playingEntity.GetEntityPosition();

		if (this.OnShotEnded != null)
		{
			this.OnShotEnded();
		}
	}

	private void Update()
	{
		if (!challengeOngoing)
		{
			return;
		}
		
		// A box still moving after checkLoseConditionWaitTime restarts the timer, so the check
		// repeats every 0.2 s until all boxes rest, and a win reached meanwhile suppresses the
		// lose.
		if (shouldCheckLoseCondition && lastLoseReason.HasValue)
		{
			currentWaitTime += Time.deltaTime;
			if (currentWaitTime >= checkLoseConditionWaitTime)
			{
				if (!AreThereMovingBoxes())
				{
					if (!lastWon)
					{
						LoseFeedback(true, this.lastLoseReason.Value);
					}

					shouldCheckLoseCondition = false;
				}
				else
				{
					currentWaitTime = 0;
				}
			}
		}

		// Builds the prefab whose name matches the chosen set name, ignoring case, then fills
		// activeBoxes with its MinigameBox children minus bases.
		if (shouldSpawnSet)
		{
			shouldSpawnSet = false;

			var boxToSearch = minigameData.boxTakedownConfig.boxTakedownSets[currentSetIndex];

			for (int i = 0; i < boxesSetPrefab.Count; i++)
			{
				if (boxesSetPrefab[i].name.ToLower() == boxToSearch.ToLower())
				{
					currentBoxSet = Instantiate(boxesSetPrefab[i], boxesSetContainer);
				}
			}
			
			activeBoxes =
				new List<MinigameBox>(currentBoxSet.GetComponentsInChildren<MinigameBox>());

			activeBoxes.RemoveAll((MinigameBox a) => { return a.IsBase; });

			currentBoxSet.SetActive(true);
		}
	}

	/// <summary>
	/// Raised when a shot ends, either as a miss in OnShotMiss or normally in EnabledDelayed.
	/// </summary>
	public Action OnShotEnded;
	
	private bool firstHitThisShot;

	/// <summary>
	/// The ball's position at the last physics step; OnShotStart and OnShotMiss reset it so the
	/// next sweep starts where the ball is.
	/// </summary>
	private Vector3 previousEntityPosition;
	/// <summary>
	/// After a sweep hit has snapped the ball, sweeping stops until OnShotStart clears this.
	/// </summary>
	private bool handledCustomCollisionThisShot;
	
	/// <summary>
	/// Sweeps the ball's path between physics steps while its collider is off. Rays run along the
	/// centre, then along lines offset by the ball radius up, down, left and right. The first ray
	/// that finds a box within reach puts the ball at the hit point, with offset rays moving it
	/// back by the radius onto the centre line, and turns the collider on so physics takes over.
	/// </summary>
	private void FixedUpdate()
	{
		if (!challengeOngoing)
		{
			return;
		}
		
		Vector3 currentEntityPosition = playingEntity.GetEntityPosition();

		if (!handledCustomCollisionThisShot)
		{
			float ballRadius = 0.126f;
			
			// straight
			Vector3? point = FireRayCast(previousEntityPosition, currentEntityPosition, Vector3.zero, ballRadius);
			
			if (point != null)
			{
				playingEntity.ForceEntityPosition(
					point.Value
				);
				
				playingEntity.SetColliderActive(true);
				handledCustomCollisionThisShot = true;
			}

			// UP
			if (!handledCustomCollisionThisShot)
			{
				point = FireRayCast(previousEntityPosition, currentEntityPosition, Vector3.up, ballRadius);
				if (point != null)
				{
					playingEntity.ForceEntityPosition(
						point.Value - (Vector3.up*ballRadius)
					);
				
					playingEntity.SetColliderActive(true);
					handledCustomCollisionThisShot = true;
				}
			}
			
			// DOWN
			if (!handledCustomCollisionThisShot)
			{
				point = FireRayCast(previousEntityPosition, currentEntityPosition, Vector3.down, ballRadius);
				if (point != null)
				{
					playingEntity.ForceEntityPosition(
						point.Value - (Vector3.down*ballRadius)
					);
				
					playingEntity.SetColliderActive(true);
					handledCustomCollisionThisShot = true;
				}
			}
			
			// LEFT
			if (!handledCustomCollisionThisShot)
			{
				point = FireRayCast(previousEntityPosition, currentEntityPosition, Vector3.left, ballRadius);
				if (point != null)
				{
					playingEntity.ForceEntityPosition(
						point.Value - (Vector3.left*ballRadius)
					);
				
					playingEntity.SetColliderActive(true);
					handledCustomCollisionThisShot = true;
				}
			}
			
			// RIGHT
			if (!handledCustomCollisionThisShot)
			{
				point = FireRayCast(previousEntityPosition, currentEntityPosition, Vector3.right, ballRadius);
				if (point != null)
				{
					playingEntity.ForceEntityPosition(
						point.Value - (Vector3.right*ballRadius)
					);
				
					playingEntity.SetColliderActive(true);
					handledCustomCollisionThisShot = true;
				}
			}
		}

		previousEntityPosition = currentEntityPosition;
		
	}

	/// <summary>
	/// Casts from the previous position toward the current one, both shifted by offset times
	/// offsetMagnitude, up to 5 units on the Hittable layer. It keeps the nearest non-trigger hit
	/// that has a MinigameBox, returning it only if its squared distance from the origin is at most
	/// minDistToConsider. Example: a hit 0.8 away gives 0.64 and is returned, while a hit 1.2 away
	/// gives 1.44 and yields null.
	/// </summary>
	private Vector3? FireRayCast(Vector3 previousEntityPosition, Vector3 currentEntityPosition, Vector3 offset, float offsetMagnitude)
	{
		Vector3 origin = previousEntityPosition + offset * offsetMagnitude;
		Vector3 dest = currentEntityPosition + offset * offsetMagnitude;
		
		RaycastHit[] sender = Physics.RaycastAll(
			origin,
			(dest - origin).normalized,
			5.0f,
			LayerMask.GetMask("Hittable")
		);

		Vector3? result = null;
		float minSqrMag = -1;
		
		for (int j = 0; j < sender.Length; j++)
		{
			if (sender[j].collider.isTrigger)
			{
				continue;
			}

			MinigameBox nextBox = sender[j].collider.gameObject.GetComponent<MinigameBox>();
			if (nextBox == null)
			{
				continue;
			}
				
			float myMag = (sender[j].point - origin).sqrMagnitude;
			if (result == null || myMag < minSqrMag)
			{
				result = sender[j].point;
				minSqrMag = myMag;
			}
		}

		if (result != null && minSqrMag <= minDistToConsider)
		{
			
			return result.Value;
		}

		return null;
	}
	
	/// <summary>
	/// Because it is compared with a squared distance, 1 also means a reach of 1 unit.
	/// </summary>
	private const int minDistToConsider = 1;

	/// <summary>
	/// Ignored when no challenge runs. Unfreezes the boxes marked last shot and turns the ball
	/// collider off, which leaves the first contact to the FixedUpdate sweep.
	/// </summary>
	public void OnShotStart()
	{
		if (!challengeOngoing)
		{
			return;
		}

		firstHitThisShot = true;
		redFellThisShot = false;
		if (hittedBoxes != null)
		{
			hittedBoxes.Clear();
		}

		playingEntity.OnShotStarting();

		for (int i = 0; i < markedBoxes.Count; i++)
		{
			markedBoxes[i].SetKinematic(false);
		}
		markedBoxes.Clear();

		handledCustomCollisionThisShot = false;
		playingEntity.SetColliderActive(false);
		previousEntityPosition = playingEntity.GetEntityPosition();
	}

	public bool ChallengeOngoing()
	{
		return challengeOngoing;
	}

	/// <summary>
	/// Clears the lose state, re-enables input and empties activeBoxes, so CheckSpawnCondition
	/// always requests a new set.
	/// </summary>
	public void OnTryAgain()
	{
		this.lastLoseReason = null;
		lastLost = false;
		lastLoseNotice = false;
		lastWon = false;
		
		Manager<GameplayManager>.Get().GetStateData().playerInputs.EnableInputs();
		
		activeBoxes.Clear();
		CheckSpawnCondition();
	}

	/// <summary>
	/// Does nothing before the first set is built. A new set is requested when no boxes remain, or
	/// when every remaining box is ShouldntFall or HoldsRed; a single other box left keeps the
	/// current set.
	/// </summary>
	public void CheckSpawnCondition()
	{
		if (activeBoxes == null)
		{
			return;
		}
		
		if (activeBoxes.Count == 0)
		{
			InstantiateNewSet();
		}
		else
		{
			bool instantiate = true;
			for (int i = 0; i < activeBoxes.Count; i++)
			{
				if (!activeBoxes[i].ShouldntFall && !activeBoxes[i].HoldsRed)
				{
					instantiate = false;
					break;
				}
			}

			if (instantiate)
			{
				InstantiateNewSet();
			}
		}
	}

	/// <summary>
	/// Frees the current set, picks the next index and raises shouldSpawnSet for Update;
	/// useSameShape keeps the index and skips the new wind.
	/// </summary>
	public void InstantiateNewSet(bool useSameShape = false)
	{
		if (currentBoxSet != null)
		{
			FreeCurrentSet();
		}

		if (!useSameShape)
		{
			if (minigameData.boxTakedownConfig.useSequence)
			{
				currentSetIndex++;
				if (currentSetIndex >= minigameData.boxTakedownConfig.boxTakedownSets.Count)
				{
					currentSetIndex = 0;
				}
			}
			else
			{
				// Redraws up to 50 times to get an index different from the current one, and never
				// redraws with a single set. Example with 3 sets and current 1: draws 1, 1, 2 give
				// 2.
				int originalIndex = currentSetIndex;
				int newIndex = UnityEngine.Random.Range(0, minigameData.boxTakedownConfig.boxTakedownSets.Count);
				for (int i = 0; newIndex == originalIndex && 
				                i < 50 && 
				                minigameData.boxTakedownConfig.boxTakedownSets.Count >1; 
				    newIndex = UnityEngine.Random.Range(0, minigameData.boxTakedownConfig.boxTakedownSets.Count), i++)
				{
					
				}

				currentSetIndex = newIndex;
			}
			
			shouldSpawnSet = true;
			if (minigameData.useWind)
			{
				Manager<GameplayManager>.Get().NewWind();
			}
		}
		else
		{
			shouldSpawnSet = true;
		}
		
	}

	/// <summary>
	/// Each box's OnDestroy is called directly before its object is destroyed; the lists are
	/// emptied first, so OnShotStart won't unfreeze boxes of a freed set.
	/// </summary>
	private void FreeCurrentSet()
	{
		if (currentBoxSet == null)
		{
			return;
		}
		
		activeBoxes.Clear();
		markedBoxes.Clear();
		var boxesToFree = new List<MinigameBox>(currentBoxSet.GetComponentsInChildren<MinigameBox>());
		for (int i = 0; i < boxesToFree.Count; i++)
		{
			boxesToFree[i].OnDestroy();
			Destroy(boxesToFree[i].gameObject);
		}

		Destroy(currentBoxSet.gameObject);
		
		boxesToFree.Clear();
		
		currentBoxSet = null;
	}

	/// <summary>
	/// lastFallen is null only from OnShotMiss under KeepRedsUp, so the TakeAllDown branch always
	/// has a box.
	/// </summary>
	private void CheckStatus(MinigameBox lastFallen)
	{
		switch (currentRuleType)
		{
				case BoxTakedownRuleType.TakeAllDown:
				// In TakeAllDown, a red box falling costs a life, the same as a miss. While the shot's
				// settle coroutine waits, the shot ends there as that miss, so it ends once.
				if (minigameData.useLifesLimit && lastFallen != null && lastFallen.ShouldntFall)
				{
					if (activeCoroutine != null)
					{
						redFellThisShot = true;
					}
					else
					{
						OnShotMiss();
					}
				}
				else if (activeBoxes.Count == 0)
				{
					// When the last box is down, lives remaining at or above the limit give 3
					// stars; otherwise the lives left are compared with the stage's second and
					// then first star threshold. Example with thresholds 2 and 1: 2 lives give 2
					// stars, 1 gives 1, and 0 gives no win call.
					ProcessPoint(lastFallen.transform.position, minigameData.boxTakedownConfig.boxPoint);
					if (Manager<GameplayManager>.Get().GetStateData().miniGameData.lifesRemaining >= minigameData.lifesLimit)
					{
						WinFeedback(3);
					}
					else
					{
						int twoStars = GameManager.Instance.CurrentCareerStageData.StarsDataList[1].value;
						int oneStar = GameManager.Instance.CurrentCareerStageData.StarsDataList[0].value;

						if (minigameData.lifesRemaining >= twoStars)
						{
							WinFeedback(2);
						}
						else if (minigameData.lifesRemaining >= oneStar)
						{
							WinFeedback(1);
						}
					}
				}
				else
				{
					ProcessPoint(lastFallen.transform.position, minigameData.boxTakedownConfig.boxPoint);
				}
				break;
				case BoxTakedownRuleType.KeepRedsUp:
					// A red box down ends the run. Points below the first star threshold show the
					// failure notice; otherwise stars follow the thresholds Points reaches, with a
					// missing threshold counting as reached. Example with thresholds 3, 6, 9 and 7
					// points: 2 stars.
					if (lastFallen != null)
					{
						if (lastFallen.ShouldntFall)
						{
							GameAudioManager.Instance.PlaySound("uuuh", false);

							if (Points < GameManager.Instance.CurrentCareerStageData.StarsDataList[0].value)
							{
								StartCoroutine(LoseFeedbackWithText(true));
							}
							else if (GameManager.Instance.CurrentCareerStageData.StarsDataList.Count < 2 || Points < GameManager.Instance.CurrentCareerStageData.StarsDataList[1].value)
							{
								WinFeedback(1);
							}
							else if (GameManager.Instance.CurrentCareerStageData.StarsDataList.Count < 3 || Points < GameManager.Instance.CurrentCareerStageData.StarsDataList[2].value)
							{
								WinFeedback(2);
							}
							else
							{
								WinFeedback(3);
							}
						}
						else
						{
							ProcessPoint(lastFallen.transform.position, minigameData.boxTakedownConfig.boxPoint);
						}
					}

					// With lives used up and no loss yet, stars come from Points alone: 5 or more
					// gives 3, 4 gives 2, 2 or 3 give 1, and fewer is a loss with no continue.
					if (minigameData.useLifesLimit)
					{
						if (Manager<GameplayManager>.Get().GetStateData().miniGameData.lifesRemaining <= 0 && !lastLost)
						{
							if (Points > 4)
							{
								WinFeedback(3);
							}
							else if (Points > 3)
							{
								WinFeedback(2);
							}
							else if (Points > 1)
							{
								WinFeedback(1);
							}
							else
							{
								LoseFeedback(false, UIContinuePlayPanel.LoseReason.LifeLimit);
							}
						}
					}
					break;
				// This rule never ends the run here; a red box scores redBoxPoints and any other
				// box scores boxPoint.
				case BoxTakedownRuleType.Points:
					if (lastFallen != null)
					{
						if (lastFallen.ShouldntFall)
						{
							ProcessPoint(lastFallen.transform.position, minigameData.boxTakedownConfig.redBoxPoints);
						}
						else
						{
							ProcessPoint(lastFallen.transform.position, minigameData.boxTakedownConfig.boxPoint);
						}
					}
					break;
		}
	}

	/// <summary>
	/// Kinematic boxes, such as those frozen by OnBoxHit, and sleeping boxes count as still, and
	/// boxes without a Rigidbody are skipped.
	/// </summary>
	private bool AreThereMovingBoxes()
	{
		if (activeBoxes == null)
		{
			return false;
		}
		
		for (int i = 0; i < activeBoxes.Count; i++)
		{
			var rigidbody = activeBoxes[i].GetComponent<Rigidbody>();
			if (rigidbody != null)
			{
				if (!rigidbody.IsSleeping() && !rigidbody.isKinematic)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// With canContinue it pauses match time and shows the continue panel for loseReason; otherwise
	/// it ends the minigame with 0 stars.
	/// </summary>
	private void LoseFeedback(bool canContinue, UIContinuePlayPanel.LoseReason loseReason)
	{
		if (lastLost)
		{
			return;
		}
		
		lastLost = true;
		
		if (canContinue)
		{
			Manager<GameplayManager>.Get().PauseMatchTime();
			UIRoot.Instance.ShowContinuePlayPanel(loseReason);
		}
		else
		{
			Manager<GameplayManager>.Get().ShowEndMinigame(0);
		}
		
	}
	
	/// <summary>
	/// Shows the failure notice, waits 0.8 s, disables input, then arms Update's lose check with
	/// RedBoxDown, so the continue panel follows once the boxes rest.
	/// </summary>
	private IEnumerator LoseFeedbackWithText(bool canContinue)
	{
		if (lastLoseNotice)
		{
			yield break;
		}
		
		lastLoseNotice = true;
		UIRoot.Instance.IngamePage.ShowGeneralNotice("challenge_failed", UIIngamePage.GeneralNoticeTypes.Negative, 1);
		yield return new WaitForSeconds(0.8f);
		Manager<GameplayManager>.Get().GetStateData().playerInputs.DisableInputs();
		
		shouldCheckLoseCondition = true;
		lastLoseReason = UIContinuePlayPanel.LoseReason.RedBoxDown;
	}

	/// <summary>
	/// lastWon is set even when the game hasn't started, which also blocks later scoring and
	/// Update's lose.
	/// </summary>
	private void WinFeedback(int stars)
	{
		if (lastWon)
			return;

		lastWon = true;

		if (Manager<GameplayManager>.Get().IsGameStarted())
		{
			Manager<GameplayManager>.Get().ShowEndMinigame(stars);
		}
	}

	/// <summary>
	/// Adds point to Points, floored at 0, and shows it as a points notice at position through a
	/// TargetHit. Zero or negative points play the red-box sound instead of the medal sound and
	/// crowd reaction. Example: Points 2 plus -5 gives 0.
	/// </summary>
	private void ProcessPoint(Vector3 position, int point)
	{
		if (LastLost || lastWon)
		{
			return;
		}

		Points += point;
		if (Points < 0)
		{
			Points = 0;
		}

		UIRoot.Instance.IngamePage.PlayerHits = Points;
		
		UIRoot.Instance.IngamePage.UpdateTexts();
		var targetHit = new Soccer.Targets.TargetHit();
		targetHit.id = 0;
		targetHit.point = position;
		targetHit.velocity = Vector3.zero;
		targetHit.target = null;
		targetHit.part = Soccer.Targets.TargetPart.Outer;
		targetHit.movingTarget = false;
		
		UIRoot.Instance.IngamePage.ShowMultiplePlayerPointsNotice(point, 0, targetHit, 1f);

		if (point > 0)
		{
			GameAudioManager.Instance.PlaySound("medal_bronze", 0.5f);
			Manager<CrowdManager>.Get().OnPlayerHitTarget(false);
		}
		else
			GameAudioManager.Instance.PlaySound("career_red_box", 1.0f);

	}

	/// <summary>
	/// Waits waitTimeBeforeRespawn, then polls every 0.1 s for about 2.3 s more while boxes move,
	/// before ending the shot and checking whether a new set is due. activeCoroutine is cleared
	/// before the shot ends, so a red box landing later triggers its own miss at once.
	/// </summary>
	private IEnumerator EnabledDelayed()
	{
		yield return new WaitForSeconds(waitTimeBeforeRespawn);
		float time = 0;

		while (AreThereMovingBoxes() && time <= 2.3f)
		{
			yield return new WaitForSeconds(0.1f);
			time += 0.1f;
		}

		activeCoroutine = null;
		
		// The shot counts as a miss when a red box fell, when nothing was hit off the ground, or when
		// the first box hit was a red box or a base. Otherwise it ends normally.
		if (redFellThisShot || hittedBoxes.Count == 0 || (hittedBoxes.Count>0 && (hittedBoxes[0].ShouldntFall || hittedBoxes[0].IsBase )))
		{
			OnShotMiss();
		}
		else
		{
			playingEntity.OnShotEnded();

			if (this.OnShotEnded != null)
			{
				this.OnShotEnded();
			}
		}

		CheckSpawnCondition();
	}
}
