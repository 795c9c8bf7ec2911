/*
 * Runs one round-based wheel betting screen: a countdown taken from server time limits when bets
 * can be placed, then a marble spin settles on the server's result and the screen shows a win or a
 * loss. Bets live on the buttonHoldATwoWheel1 entries in all, with their total in betMoneyTarget
 * and the shared balance in the static buttonLogic.mainMoney; the cancel, double and previous-bet
 * methods change these together. Server calls run as coroutines against loginID.urlFour:
 * lastfiveAPI supplies each round's timer, result and winnings, balanceAPI the balance, and
 * submitting a bet chains ticketInfAPI into sendInfoAPI. Start sets the base URL and firstFrame
 * before any request, so the first lastfiveAPI reply can restore a pending bet or an unclaimed
 * win.
 */
using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class mainLogicATwoWheel1 : MonoBehaviour
{
	/// <summary>
	/// Dropdown indices of months that get 31 day options in dayAdjust and openResults; index 1
	/// gets 29 and every other index gets 30.
	/// </summary>
	public List<int> dayContain = new List<int>();
	public TMP_Dropdown month, day, year, timeSelect;
	public printWheel1 Print;
	public TMP_InputField ticketNumfield;
	public AudioSource tickSound, wheelRotateSound;
	public Animator takeMoneyAnim;
	/// <summary>
	/// Seconds left until the next draw, computed from server times in lastfiveAPI; Update counts
	/// it down and, once it drops below zero, starts the spin.
	/// </summary>
	public double timer;
	public bool rotate, resetOpti;
	/// <summary>
	/// endRotate is how many seconds the fast spin phase lasts in marbleRotation; speed is the
	/// slower rate used after the fast phase ends.
	/// </summary>
	public float speed, endRotate = 3f;
	/// <summary>
	/// Wheel slot objects indexed by result number; marbleRotation stops the marble only when num
	/// refers to the same object as numPos[resultNum].
	/// </summary>
	public GameObject[] numPos;
	Color colorthree = new Color(255f, 255f, 255f, 0);
	public Image fillImage;
	float rotateSpeed;
	public TextMeshProUGUI timetext, instructions, result, mainMoneyText, betText, lastTransaction, nextDrawText, multText;
	/// <summary>
	/// Full length of a round in seconds, used only to scale the fill image; a timer of 60 gives a
	/// fill of 0.5.
	/// </summary>
	float maxTimer = 120f;
	public UnityEngine.UI.Button previousbetButton, exitButton, deleteButton, resultButton, saveBet;
	public GameObject touchDisable, disableAll, takeGlow, disableGlowObj, marble, reprintObj, multObj, indiObj;
	public blinkAtwoWheel1[] glowImage;
	public TextMeshProUGUI label, dateClear;
	public buttonHoldATwoWheel1[] all;
	public string ticketNumprint, drawtimetext, drawidText;
	bool timeBool;
	public GameObject[] highlights;
	public Image resultImage;
	/// <summary>
	/// Expected length of a scanned ticket: the ticket number plus two leading characters, which
	/// claimPointsApi removes again with Substring(2).
	/// </summary>
	public int ticketNumLength;
	public int lastButtonPress;
	public int highNum;
	public int timeCount, resultNum;
	/// <summary>
	/// Minute of server time at the last round handled; wheelFix compares it against the next draw
	/// minute to decide whether to show results.
	/// </summary>
	public int localRoundCount;
	public bool moveMade, nextRound, firstFrame, perfectRound, submitBet;
	public float chipMoney, refundTarget, coinCancelTarget, betMoneyTarget, betDouble;
	public bool oneTime;
	public float remMoney;
	public float afterRotate;
	public DateTime datevalue2;
	public allval allVal;
	public GameObject[] chipHighlights;
	/// <summary>
	/// Final z rotation of the marble for each result number, applied when the spin stops so that
	/// it rests exactly on the winning slot.
	/// </summary>
	public float[] rotateHelp;
	public Sprite[] resultIm;
	/// <summary>
	/// Receives the RESULT of each lastfiveAPI record by position, so it must be at least as long
	/// as the server's result list.
	/// </summary>
	public string[] splitArray;
	public infoABWheel1 abinfo;
	int randTwo;
	public string datetime3, currentdrawid, imeii;
	/// <summary>
	/// Set one second after the fast spin ends by extraRotation; until then the marble keeps
	/// turning at a constant speed instead of slowing down.
	/// </summary>
	bool corouOver;
	public void oddButtons()
	{
		// Places a chip on every odd entry, but only if the balance covers five chips; for
		// example, with chipMoney 10 the balance must be at least 50.
		float checkoddmoney = 0f;
		checkoddmoney = chipMoney * 5;

		if (buttonLogic.mainMoney >= checkoddmoney)
		{

			for (int i = 0; i < odd.Length; i++)
			{
				odd[i].externalCoinInstantiate();
				odd[i].assignMoneyFunc();
			}
		}
	}
	/// <summary>
	/// Same as oddButtons for the even entries, with the same five-chip balance check.
	/// </summary>
	public void evenButtons()
	{
		float checkevenmoney = 0f;
		checkevenmoney = chipMoney * 5;

		if (buttonLogic.mainMoney >= checkevenmoney)
		{
			for (int i = 0; i < even.Length; i++)
			{
				even[i].externalCoinInstantiate();
				even[i].assignMoneyFunc();
			}
		}
	}

	public void Reprint()
	{
		reprintObj.SetActive(true);
		Print.reprint();
	}
	public void reportScene()
	{
		SceneManager.LoadScene("reportAtwoBtwo");
	}
	/// <summary>
	/// Rebuilds the day list for the selected month index and restores the previous selection.
	/// Index 1 gets days 01 to 29, indices in dayContain get 01 to 31 and all others get 01 to 30.
	/// Days below 10 are padded with a leading zero so the text can go straight into the date
	/// query.
	/// </summary>
	public void dayAdjust()
	{
		int val = day.value;

		if (month.value == 1)
		{
			day.ClearOptions();
			for (int i = 1; i < 30; i++)
			{
				if (i < 10)
				{
					day.options.Add(new TMP_Dropdown.OptionData("0" + i.ToString()));
				}
				else
				{
					day.options.Add(new TMP_Dropdown.OptionData(i.ToString()));
				}
			}
			day.value = val;
		}
		else if (dayContain.Contains(month.value))
		{
			day.ClearOptions();
			for (int i = 1; i < 32; i++)
			{
				if (i < 10)
				{
					day.options.Add(new TMP_Dropdown.OptionData("0" + i.ToString()));
				}
				else
				{
					day.options.Add(new TMP_Dropdown.OptionData(i.ToString()));
				}
			}
			day.value = val;
		}
		else
		{
			day.ClearOptions();
			for (int i = 1; i < 31; i++)
			{
				if (i < 10)
				{
					day.options.Add(new TMP_Dropdown.OptionData("0" + i.ToString()));
				}
				else
				{
					day.options.Add(new TMP_Dropdown.OptionData(i.ToString()));
				}
			}
			day.value = val;
		}
	}

	/// <summary>
	/// Sums the current stake on every entry and doubles it. Each entry is doubled only if the
	/// balance covers that doubled total; for example, stakes of 10 and 20 need a balance of at
	/// least 60.
	/// </summary>
	public void doubleAmount()
	{
		float doub = 0f;
		for (int i = 0; i < all.Length; i++)
		{
			doub += all[i].Money;

		}
		doub = doub * 2;
		Debug.Log(doub);
		if (buttonLogic.mainMoney >= doub)
		{
			for (int i = 0; i < all.Length; i++)
			{
				all[i].externalCoinInstantiate();
				all[i].assignMoneyFuncDouble();
			}
		}

	}

	public GameObject num, BettimeOver;
	public buttonHoldATwoWheel1[] odd, even;

	public Transform coinParent;
	public Transform indiParent;

	public void Start()
	{

		// Device identifier, later sent as IMEIno with each saved ticket.
		imeii = SystemInfo.deviceUniqueIdentifier;

		Application.targetFrameRate = 50;

		// Base address for every server call in this class, so it must be set before the
		// coroutines below are started.
		loginID.urlFour = "https://api.example/Home/";

		// firstFrame sends the first lastfiveAPI reply down the restore path rather than the
		// per-round wheelFix path.
		firstFrame = true;
		timeBool = true;
		nextRound = true;

		allVal = GameObject.Find("allVal").GetComponent<allval>();

		loginID.gameName = "Wheel Game";

		// A stored last ticket longer than four characters is shown again and sets the scan length
		// to its length plus two.
		if (allVal.lastwheel.Length > 4)
		{
			ticketNumLength = allVal.lastwheel.Length + 2;
			ticketNumprint = allVal.lastwheel;

			lastTransaction.text = ticketNumprint;


		}
		tenCoins();

		// Both requests start together and finish in either order; lastfiveAPI also redraws the
		// balance text with whatever value is current when it returns.
		StartCoroutine(balanceAPI());
		StartCoroutine(lastfiveAPI());


	}


	public string[] timetexts;
	public Image[] buttonHighlights;
	/// <summary>
	/// Loads the scene whose name matches the name of the UI object that is currently selected.
	/// </summary>
	public void loadOtherGame()
	{
		SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
	}

	/// <summary>
	/// Starts an external executable at a fixed absolute path; Process.Start throws if that file is
	/// not present.
	/// </summary>
	public void externalEXE()
	{
		System.Diagnostics.Process p = new System.Diagnostics.Process
		{
			StartInfo =
			{
				FileName = "E:/EA Sports Cricket 2007/Game/Cricket07.exe"
			}
		};
		p.Start();
	}


	void Update()
	{
		marbleRotation();
		if (Input.GetKeyDown(KeyCode.F6))
		{
			// Keyboard shortcuts for submit and cancel only work with more than 11 seconds left,
			// one second more than the 10-second lockout below, and only while the submit button
			// is enabled.
			if (timer > 11 && saveBet.interactable)
			{
				showList();
			}

		}
		if (Input.GetKeyDown(KeyCode.F7))
		{
			if (timer > 11 && saveBet.interactable)
			{
				cancelBetOpti();
			}

		}
		if (Input.GetKeyDown(KeyCode.Home))
		{
			EventSystem.current.SetSelectedGameObject(null);
			Debug.Log("yes");
		}
		if (timeBool)
		{
			timer -= Time.deltaTime;
			fillImage.fillAmount = (float)timer / maxTimer;

			// Formats the timer as mm:ss with zero padding; for example, a timer of 65.3 gives 1
			// minute 5 seconds, shown as 01:05.
			TimeSpan t1 = TimeSpan.FromSeconds(timer);


			if (t1.Minutes > 9)
			{
				timetext.text = (t1.Minutes.ToString() + ":" + t1.Seconds.ToString());
				if (t1.Seconds < 10)
				{
					timetext.text = t1.Minutes.ToString() + ":0" + t1.Seconds.ToString();
				}

			}
			else
			{
				timetext.text = ("0" + t1.Minutes.ToString() + ":" + t1.Seconds.ToString());
				if (t1.Seconds < 10)
				{
					timetext.text = "0" + t1.Minutes.ToString() + ":0" + t1.Seconds.ToString();
				}

			}

		}

		// In the last 10 seconds input is blocked. oneTime makes the lockout steps run once per
		// round: an unsubmitted stake is refunded through cancelBetOpti while saveBet is still
		// enabled.
		if (timer < 10)
		{
			touchDisable.SetActive(true);
			if (!oneTime)
			{
				BettimeOver.SetActive(true);
				deleteButton.interactable = false;
				if (betMoneyTarget == 0)
				{

					disableGlow();
				}
				exitButton.interactable = false;
				nextRound = true;
				Debug.Log("oneTime");
				instructions.text = "Bet Time Over";
				oneFunc();
				previousbetButton.interactable = false;
				if (betMoneyTarget > 0)
				{
					Debug.Log("ran?????");
					if (saveBet.interactable)
					{
						cancelBetOpti();
					}

				}
			}

		}



		// When the countdown ends, the spin starts and the timer is set to 120 as a placeholder
		// until lastfiveAPI replaces it with the server-derived value. perfectRound stops that
		// reply from also calling wheelFix.
		if (timer < 0)
		{
			rotate = true;
			wheelRotateSound.Play();
			perfectRound = true;
			endRotate = 3f;
			timeCount = 0;
			highNum = 0;
			timer = 120;
			perfectRound = true;
			StartCoroutine(lastfiveAPI());
			StartCoroutine(balanceAPI());
		}

	}


	/// <summary>
	/// Called every frame. A fast phase turns the marble at 400 degrees per second for endRotate
	/// seconds. After that it turns at speed until corouOver is set, then speed falls by 10 per
	/// second. Once speed is below 8 (for example, from 30 that takes 2.2 seconds), the marble
	/// creeps at speed 6 until it reaches the result slot, then snaps to rotateHelp[resultNum] and
	/// shows the outcome.
	/// </summary>
	void marbleRotation()
	{

		if (rotate)
		{
			rotateSpeed = 40f;
			marble.transform.Rotate(0f, 0f, -10f * rotateSpeed * Time.deltaTime);
			endRotate -= Time.deltaTime;
			if (endRotate < 0)
			{
				endRotate = 0f;
				stopRotateFunc();
			}
		}
		else
		{
			if (!corouOver)
			{
				marble.transform.Rotate(0f, 0f, -10f * speed * Time.deltaTime);
			}
			else
			{
				speed -= 10f * Time.deltaTime;

				if (speed < 8f)
				{
					if (speed < 0)
					{
						speed = 0f;

					}

					if (resetOpti)
					{

						// The difference is zero only when num is the same object as the result
						// slot; IndexOf compares references.
						if ((Array.IndexOf(numPos, num) - Array.IndexOf(numPos, numPos[resultNum])) == 0)
						{


							disableGlow();

							speed = 0f;
							wheelRotateSound.Stop();

							// A multiplier banner is shown for any win type other than "1X".
							if (winType != "1X")
							{
								multText.text = winType;
								multObj.SetActive(true);
							}


							buttonHighlights[resultNum].gameObject.SetActive(true);
							glowImage[resultNum].startBlink = true;
							disableGlowObj.SetActive(true);
							touchDisable.SetActive(false);
							abinfo.results();
							Debug.Log("why2?");
							resetOpti = false;
							exitButton.interactable = true;
							resultButton.interactable = true;
							marble.transform.rotation = Quaternion.Euler(0, 0, rotateHelp[resultNum]);
							deleteButton.interactable = false;

						}
						else
						{
							speed = 6f;
							marble.transform.Rotate(0f, 0f, -10f * speed * Time.deltaTime);
						}
					}

				}


				// Also runs on every slowing frame, including the creep and stop frames, so the
				// final snap to rotateHelp is what fixes the resting angle.
				marble.transform.Rotate(0f, 0f, -12f * speed * Time.deltaTime);
			}
		}




	}
	/// <summary>
	/// Ends the fast phase: it starts the one-second timer that sets corouOver and arms resetOpti
	/// so marbleRotation will look for the result slot.
	/// </summary>
	void stopRotateFunc()
	{
		Debug.Log("funcRan");
		StartCoroutine(extraRotation());


		speed = 30f;
		afterRotate = 7f;
		endRotate = 2f;
		resetOpti = true;

		rotate = false;

	}
	/// <summary>
	/// Turns off the result blinking and glow, hides the repeat-bet button and sets the betting
	/// prompt again.
	/// </summary>
	public void disableGlow()
	{
		for (int i = 0; i < glowImage.Length; i++)
		{
			glowImage[i].startBlink = false;
			glowImage[i].gameObject.SetActive(false);
		}
		exitButton.interactable = true;
		disableGlowObj.SetActive(false);
		previousbetButton.gameObject.SetActive(false);

		instructions.text = "You can either make Bet or Press Bet Ok button";


	}
	/// <summary>
	/// Hides every number highlight and sets oneTime so the lockout steps in Update are not
	/// repeated this round.
	/// </summary>
	public void oneFunc()
	{
		for (int j = 0; j < buttonHighlights.Length; j++)
		{
			buttonHighlights[j].gameObject.SetActive(false);
		}
		Debug.Log("oneFunc");
		oneTime = true;
	}
	/// <summary>
	/// Submits the current bet only when something is staked. It builds three comma lists with a
	/// trailing comma: entry names, stakes per entry, and a "1," for each entry. Stakes are copied
	/// to previousMoney so previousBet can repeat them. Starting from null is fine because string
	/// concatenation treats null as empty.
	/// </summary>
	public void showList()
	{
		string nums = null, quan = null, amou = null;
		if (betMoneyTarget > 0)
		{
			for (int i = 0; i < all.Length; i++)
			{
				all[i].previousMoney = all[i].Money;
				nums = nums + all[i].name.ToString() + ",";
				quan = quan + all[i].Money.ToString() + ",";
				amou += "1,";
			}

			Debug.Log(nums);

			submitBet = true;
			saveBet.interactable = false;
			touchDisable.SetActive(true);

			StartCoroutine(ticketInfAPI(nums, quan, amou));
		}

	}


	/// <summary>
	/// Refunds any unsubmitted stake before leaving for the first scene.
	/// </summary>
	public void exit()
	{
		cancelBetOpti();
		SceneManager.LoadScene(0);
	}


	/// <summary>
	/// Shows the round result. A positive remMoney means winnings are waiting: the countdown is
	/// frozen (timeBool false) until takeMoney sends them. Otherwise stakes are cleared without a
	/// refund and betting opens again. Either way the chip resets to 5.
	/// </summary>
	public void winCheck()
	{



		Debug.Log("firstFrame");

		disableGlowObj.SetActive(true);
		disableAll.SetActive(false);
		resultImage.sprite = resultIm[resultNum];


		submitBet = false;
		previousbetButton.interactable = false;
		previousbetButton.gameObject.SetActive(true);



		result.text = remMoney.ToString();

		for (int i = 0; i < glowImage.Length; i++)
		{
			buttonHighlights[i].gameObject.SetActive(false);

		}
		glowImage[resultNum].gameObject.SetActive(true);

		if (remMoney > 0)
		{
			timeBool = false;
			instructions.text = "Congratulations!!! You Win ";
			result.text = remMoney.ToString();
			takeGlow.SetActive(true);
			takeMoneyAnim.Play("takeMoneyHighlight");
			tickSound.Stop();
			Debug.Log("win");
			touchDisable.SetActive(true);
			nextRound = false;




		}
		else
		{
			Debug.Log("lose");
			touchDisable.SetActive(false);
			previousbetButton.interactable = true;
			if (betMoneyTarget == 0)
			{
				previousbetButton.gameObject.SetActive(false);
			}

			cancelbetClear();
			instructions.text = "Game Over. Press PreBetOK Button or Make Bet.";

		}

		exitButton.interactable = true;

		if (remMoney > 0)
		{
			takeMoneyAnim.Play("takeMoneyHighlight");
		}

		oneTime = false;
		exitButton.interactable = true;


		perfectRound = false;
		fiveCoins();

	}
	//All bet money delete functionality
	public void cancelBetOpti()
	{
		for (int i = 0; i < all.Length; i++)
		{
			all[i].moneyText.text = "";
			all[i].Money = 0;
			all[i].thisVal = 0;
			all[i].middleMoney = 0f;
			PlayerPrefs.DeleteKey("allAB" + i.ToString());
		}
		PlayerPrefs.DeleteKey("ABbetMoney");

		buttonLogic.mainMoney += betMoneyTarget;
		betMoneyTarget = 0;
		mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
		betDouble = 0;
		betText.text = betDouble.ToString();


	}

	/// <summary>
	/// Same clearing as cancelBetOpti but with no refund, used when the stake has already been sent
	/// to the server or lost.
	/// </summary>
	public void cancelbetClear()
	{
		for (int i = 0; i < all.Length; i++)
		{
			all[i].moneyText.text = "";
			all[i].Money = 0;
			all[i].thisVal = 0;
			all[i].middleMoney = 0f;
			PlayerPrefs.DeleteKey("allAB" + i.ToString());
		}
		PlayerPrefs.DeleteKey("ABbetMoney");


		betMoneyTarget = 0;
		betDouble = 0;
		betText.text = betDouble.ToString("f0");


	}

	public void takeMoney()
	{
		StartCoroutine(takebuttonAPI());
	}


	/// <summary>
	/// Flashes a random highlight every 0.1 seconds by calling itself again through Invoke. Calls 1
	/// to 65 pick one of indices 0 to 9, so buttonHighlights needs at least 10 entries. The 66th
	/// call shows the real result, about 6.5 seconds after the first. timeCount is reset to 0 in
	/// Update when a round ends.
	/// </summary>
	public void animresult()
	{
		timeCount++;
		if (timeCount <= 65)
		{
			buttonHighlights[randTwo].gameObject.SetActive(false);
			int rand = UnityEngine.Random.Range(0, 10);
			randTwo = rand;
			buttonHighlights[rand].gameObject.SetActive(true);
		}
		if (timeCount <= 65)
		{
			Invoke("animresult", 0.1f);
		}
		else
		{
			buttonHighlights[resultNum].gameObject.SetActive(true);
			glowImage[resultNum].startBlink = true;
			Debug.Log(resultNum);
			resultImage.sprite = resultIm[resultNum];
			disableGlowObj.SetActive(true);
			touchDisable.SetActive(false);
			cancelbetClear();
		}

	}
	/// <summary>
	/// Each chip method sets the chip value, shows one highlight and moves coinParent onto it; the
	/// highlight index is fixed per method.
	/// </summary>
	public void hundredCoins()
	{
		chipMoney = 100f;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[3].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[3].transform.position;

	}
	public void thousandCoins()
	{
		chipMoney = 1000f;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[0].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[0].transform.position;
	}
	public void fiveHundredCoins()
	{
		chipMoney = 500f;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[4].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[4].transform.position;

	}
	public void tenCoins()
	{
		chipMoney = 10f;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[1].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[1].transform.position;

	}

	public void oneCoins()
	{
		chipMoney = 1f;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[0].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[0].transform.position;

	}
	public void fiveThousandCoins()
	{
		chipMoney = 5000f;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[6].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[6].transform.position;

	}
	public void fiveCoins()
	{
		chipMoney = 5;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[0].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[0].transform.position;

	}

	/// <summary>
	/// Scans once the field holds a full ticket number plus its two-character prefix.
	/// </summary>
	public void scanAuto()
	{
		if (ticketNumfield.text.Length == ticketNumLength)
		{
			abinfo.scanfunc();
			ticketNumfield.characterLimit = ticketNumLength;
		}

	}

	public void fifityCoins()
	{
		chipMoney = 50f;
		for (int i = 0; i < chipHighlights.Length; i++)
		{
			chipHighlights[i].gameObject.SetActive(false);

		}
		chipHighlights[2].gameObject.SetActive(true);
		coinParent.transform.position = chipHighlights[2].transform.position;

	}
	public void deleteticket()
	{
		StartCoroutine(cancelBetAPI());
	}

	/// <summary>
	/// Called from lastfiveAPI outside the first reply when the round did not end through Update.
	/// Timers above 294 start a shortened spin with less fast-phase time the later it is. Below
	/// 294, results are shown only when the next draw minute differs from localRoundCount by at
	/// least 5; for example, 30 against 20 gives 10, which passes. A timer of exactly 294 matches
	/// no branch.
	/// </summary>
	public void wheelFix()
	{
		Debug.Log("wheelFix");
		if (timer > 298)
		{
			touchDisable.SetActive(true);
			rotate = true;
			oneTime = true;
			wheelRotateSound.Play();
			endRotate = 2f;
			rotateSpeed = 20f;
		}
		else if (timer > 296)
		{
			touchDisable.SetActive(true);
			rotate = true;
			oneTime = true;
			wheelRotateSound.Play();
			endRotate = 1f;
			rotateSpeed = 10f;
		}
		else if (timer > 295)
		{
			touchDisable.SetActive(true);
			rotate = true;
			oneTime = true;
			wheelRotateSound.Play();
			endRotate = 0f;
			rotateSpeed = 0f;

		}
		else if (timer > 294)
		{
			touchDisable.SetActive(true);
			rotate = true;
			oneTime = true;
			wheelRotateSound.Play();
			rotateSpeed = 0f;
			speed = 15f;
		}
		else
		{
			Debug.Log(Mathf.Abs(datevalue2.Minute - localRoundCount));
			Debug.Log(localRoundCount);
			Debug.Log(datevalue2.Minute);

			if (timer < 294)
			{


				if (Mathf.Abs(dateValue5.Minute - localRoundCount) >= 5)

				{
					Debug.Log("yes");
					deleteButton.interactable = false;
					Debug.Log(datevalue2.Minute);
					Debug.Log("areYouHere");
					touchDisable.SetActive(false);
					abinfo.results();
					Debug.Log(localRoundCount);
					localRoundCount = datevalue2.Minute;

				}
			}
		}

	}

	/// <summary>
	/// Restores per-entry stakes and the total from PlayerPrefs, but only for the player ID stored
	/// there; stakes go into previousMoney and the text, not into Money.
	/// </summary>
	public void saveBetLocally()
	{
		if (PlayerPrefs.GetString("playerID") == loginID.logedId)
		{
			for (int i = 0; i < all.Length; i++)
			{
				all[i].previousMoney = PlayerPrefs.GetFloat("allAB" + i.ToString());
				all[i].moneyText.text = all[i].previousMoney.ToString();

			}
			Debug.Log(PlayerPrefs.GetFloat("ABbetMoney"));
			betMoneyTarget = PlayerPrefs.GetFloat("ABbetMoney");
			betText.text = betMoneyTarget.ToString();
		}
	}
	/// <summary>
	/// Refunds and clears only the entry pressed last, and only if moveMade says a stake was placed
	/// since the last submit.
	/// </summary>
	public void cancelSpecificBet()
	{
		if (moveMade == true)
		{
			Debug.Log(lastButtonPress);
			buttonLogic.mainMoney += all[lastButtonPress].Money;
			betMoneyTarget -= all[lastButtonPress].Money;
			mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
			betDouble -= all[lastButtonPress].Money;
			betText.text = betDouble.ToString();
			all[lastButtonPress].moneyText.text = "";
			all[lastButtonPress].Money = 0;
			all[lastButtonPress].thisVal = 0;
			all[lastButtonPress].previousMoney = 0;
			all[lastButtonPress].middleMoney = 0;
		}
		moveMade = false;
	}
	/// <summary>
	/// Repeats the last submitted stakes if the balance covers their sum; otherwise nothing is
	/// placed but the texts are still refreshed. betMoneyTarget is added to, so any stake already
	/// placed stays in the total.
	/// </summary>
	public void previousBet()
	{
		disableGlow();
		float total = 0f;
		for (int i = 0; i < all.Length; i++)
		{
			total += all[i].previousMoney;
		}

		if (buttonLogic.mainMoney - total >= 0)
		{
			for (int i = 0; i < all.Length; i++)
			{
				all[i].Money = all[i].previousMoney;
				all[i].thisVal = all[i].Money;
				buttonLogic.mainMoney -= all[i].previousMoney;
				all[i].middleMoney = all[i].previousMoney;
				betMoneyTarget += all[i].previousMoney;
				all[i].moneyText.text = all[i].Money.ToString();


			}
		}
		mainMoneyText.text = buttonLogic.mainMoney.ToString();
		betText.text = betMoneyTarget.ToString();
		previousbetButton.gameObject.SetActive(false);
		instructions.text = "You can either make Bet or Press Bet Ok button";

	}
	/// <summary>
	/// Classes below mirror server JSON for JsonUtility, so field names must match the reply keys
	/// exactly.
	/// </summary>
	[Serializable]
	public class balanceclass
	{
		public float BALANCE_POINTS;
	}
	[Serializable]
	public class balanceclassArray
	{
		public balanceclass[] api_result;
	}

	/// <summary>
	/// Fetches the balance with a 4-second timeout and reads only the first record; any network
	/// error leaves for the loginSlow scene.
	/// </summary>
	IEnumerator balanceAPI()
	{

		balanceclassArray balanceReply = new balanceclassArray();

		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);
		Debug.Log(loginID.urlFour + "GetSP_GET_POINT_BALANCE/?username=" + loginID.logedId);
		www.timeout = 4;
		yield return www.SendWebRequest();
		Debug.Log(www.downloadHandler.text);
		if (www.error != null)
		{
			loginID.networkError = "Slow Connection Detected";
			Debug.Log("Error" + www.error);

			SceneManager.LoadScene("loginSlow");
		}
		else
		{
			balanceReply = JsonUtility.FromJson<balanceclassArray>(www.downloadHandler.text);
			buttonLogic.mainMoney = balanceReply.api_result[0].BALANCE_POINTS;
			Debug.Log(buttonLogic.mainMoney);
			mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");


		}
	}

	[Serializable]
	public class lastfive
	{
		public string ID;
		public string last12records;
		public string RESULT;
		public string drawtime;
		public string drawtime1;
		public float winner;
		public string WINTYPE;
		public string ServerTime;
		public int ticketcount;
		public string DrawID;

		public string CURRENTDRAWID;
		public string CURRENTDRAWTIME;

	}
	[Serializable]
	public class lastfiveObj
	{
		public lastfive[] api_result;
	}
	/// <summary>
	/// Main round sync. It reads the next draw time, draw IDs, the result number, rounded winnings
	/// and the win type from the first record. It sets timer to the seconds between server time and
	/// the next draw; for example, 100 seconds apart gives timer 100.
	/// </summary>
	public IEnumerator lastfiveAPI()
	{

		lastfiveObj lastFive = new lastfiveObj();

		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);

		Debug.Log(loginID.urlFour + "Fun_sp_last5result/?PlayerID=" + loginID.logedId);


		www.timeout = 4;
		yield return www.SendWebRequest();

		if (www.error != null)
		{

			Debug.Log("Error" + www.error);
			SceneManager.LoadScene("loginSlow");



		}
		else
		{

			Debug.Log(www.downloadHandler.text);
			lastFive = JsonUtility.FromJson<lastfiveObj>(www.downloadHandler.text);
			loginID.gameName = "Wheel Game";




			mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
			dateValue5 = DateTime.Parse(lastFive.api_result[0].CURRENTDRAWTIME);
			nextDrawText.text = dateValue5.ToString("h:mm");



			currentdrawid = lastFive.api_result[0].CURRENTDRAWID;
			drawidText = lastFive.api_result[0].DrawID;
			drawtimetext = lastFive.api_result[0].drawtime;



			resultNum = int.Parse(lastFive.api_result[0].RESULT);


			remMoney = Mathf.Round(lastFive.api_result[0].winner);

			for (int i = 0; i < lastFive.api_result.Length; i++)
			{
				// Copies results by position, so more records than splitArray slots would throw.
				splitArray[i] = lastFive.api_result[i].RESULT;
			}

			oneTime = false;

			datevalue2 = DateTime.Parse(lastFive.api_result[0].ServerTime);//Server Time

			DateTime datetime2 = DateTime.Parse(lastFive.api_result[0].CURRENTDRAWTIME); //next draw time
			datetime3 = lastFive.api_result[0].CURRENTDRAWTIME;
			Debug.Log(remMoney);


			timer = (datetime2 - datevalue2).TotalSeconds;
			winType = lastFive.api_result[0].WINTYPE;

			disableAll.SetActive(false);

			// On the first reply, a pending ticket (ticketcount 1) restores the stored bet and
			// locks input; unclaimed winnings show the take state with the countdown frozen.
			// firstFrame is cleared only in the second case, so a pending ticket keeps later
			// replies on this path.
			if (firstFrame)
			{
				abinfo.results();




				if (lastFive.api_result[0].ticketcount == 1)
				{
					submitBet = true;
					saveBetLocally();

					Debug.Log("what");
					instructions.text = "Your Bet has been Accepted";
					touchDisable.SetActive(true);



				}
				else
				{
					if (remMoney > 0)
					{
						timeBool = false;
						nextRound = false;
						takeGlow.SetActive(true);
						takeMoneyAnim.Play("takeMoneyHighlight");


						saveBetLocally();
						timeBool = false;
						timer = 30;

						result.text = remMoney.ToString();
						previousbetButton.gameObject.SetActive(true);
						previousbetButton.interactable = false;
						disableAll.SetActive(false);
					}
					firstFrame = false;
					if (loginID.infoSent > 0)
					{
						disableAll.SetActive(true);
					}

					perfectRound = false;

				}

			}
			else
			{
				// On later replies, wheelFix runs only when the round did not end through Update,
				// which sets perfectRound.
				if (!perfectRound)
				{
					Debug.Log(perfectRound);
					wheelFix();
				}
				perfectRound = false;
				localRoundCount = datevalue2.Minute;


			}

		}
	}


	[Serializable]
	public class ticketNum
	{
		public string Ticket_Number;
	}
	[Serializable]
	public class ticketNumarray
	{
		public ticketNum[] SaveTicket_Generatenew2_result;
	}
	/// <summary>
	/// First asks the server for a new ticket number, then passes it with the three bet lists to
	/// sendInfoAPI. The stored scan length becomes that number's length plus two.
	/// </summary>
	IEnumerator ticketInfAPI(string info, string info2, string info3)
	{

		ticketNumarray ticNum = new ticketNumarray();

		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);
		Debug.Log(loginID.urlFour + "SaveTicket_Generatenew2/?username=" + loginID.logedId + "&usercode=" + loginID.logedId);



		yield return www.SendWebRequest();

		if (www.error != null)
		{
			loginID.networkError = "Slow Connection Detected";
			Debug.Log("Error" + www.error);
			SceneManager.LoadScene("loginSlow");
		}
		else
		{
			ticNum = JsonUtility.FromJson<ticketNumarray>(www.downloadHandler.text);
			ticketNumprint = ticNum.SaveTicket_Generatenew2_result[0].Ticket_Number;
			ticketNumLength = ticketNumprint.Length + 2;
			Debug.Log(www.downloadHandler.text);
			Debug.Log(ticNum.SaveTicket_Generatenew2_result[0].Ticket_Number);

			StartCoroutine(sendInfoAPI(info, ticNum.SaveTicket_Generatenew2_result[0].Ticket_Number, info2, info3));


		}
	}


	[Serializable]
	public class resultInfo
	{
		public float Balance;
		public string Status;

	}
	[Serializable]
	public class resultsInfo
	{
		public resultInfo[] api_result;
	}

	/// <summary>
	/// Posts the ticket. Total quantity and total points are both the staked amount, and the number
	/// and set lists are sent twice under different keys. A Status of "False" means the ticket was
	/// refused: the stake stays and the button is enabled again. Otherwise the receipt is generated
	/// and the local stake cleared without a refund.
	/// </summary>
	IEnumerator sendInfoAPI(string info, string ticketNumber, string info2, string info3)
	{

		resultsInfo resInfo = new resultsInfo();

		WWWForm form = new WWWForm();

		form.AddField("drawtime", datetime3);
		form.AddField("drawid", currentdrawid);
		form.AddField("retailerid", loginID.logedId);
		form.AddField("ticketnumber", ticketNumber);
		form.AddField("totalqty", betMoneyTarget.ToString());
		form.AddField("totalpoints", betMoneyTarget.ToString());
		form.AddField("number", info);
		form.AddField("qty", info2);
		form.AddField("point", info3);


		form.AddField("numbers1", info);
		form.AddField("setnames", info3);
		form.AddField("IMEIno", imeii);

		Debug.Log(betMoneyTarget);
		Debug.Log(info2);
		UnityWebRequest www = UnityWebRequest.Post(loginID.urlFour + "SaveTicket_advance10/", form);

		yield return www.SendWebRequest();
		Debug.Log(www.downloadHandler.text);


		if (www.error != null)
		{
			Debug.Log("Error" + www.error);
			SceneManager.LoadScene("loginSlow");
		}
		else
		{

			resInfo = JsonUtility.FromJson<resultsInfo>(www.downloadHandler.text);
			if (www.error != null)
			{
				Debug.Log("Error" + www.error);
				SceneManager.LoadScene("loginSlow");
			}
			else
			{
				if (resInfo.api_result[0].Status != "False")
				{
					moveMade = false;

					Print.GenerateFile();

					oneTime = false;
					lastTransaction.text = ticketNumber;
					deleteButton.interactable = true;
					saveBet.interactable = true;


					betDouble = 0;
					betText.text = betDouble.ToString();
					instructions.text = " Your Bet has been Accepted";
					allVal.lastwheel = ticketNumprint;
					cancelbetClear();
					Debug.Log(resInfo.api_result[0].Balance);

				}
				else
				{
					saveBet.interactable = true;

					lastTransaction.text = "Ticket Not Saved";
				}
				// Input is unlocked again only if the betting window has more than 12 seconds
				// left.
				if (timer > 12)
				{
					touchDisable.SetActive(false);
				}


			}

		}
	}
	[Serializable]
	public class takeButtonclass
	{
		public bool Result;
		public string PlayerID;
		public float WINAMOUNT;
	}
	[Serializable]
	public class takeallTargetObj
	{
		public takeButtonclass[] gettakepoints_Result;
	}


	/// <summary>
	/// Claims the pending winnings, then resets the round state whatever the reply, and fetches the
	/// result and balance again; the countdown resumes because timeBool is set back to true.
	/// </summary>
	IEnumerator takebuttonAPI()
	{

		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "gettakepoints?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());


		Debug.Log(loginID.urlFour + "TakeAmount?PlayerID=" + loginID.logedId + "&amount=" + remMoney.ToString());


		yield return www.SendWebRequest();

		Debug.Log(www.downloadHandler.text);

		takeMoneyAnim.Play("New State");
		Debug.Log("multiple?");
		cancelBetOpti();
		disableGlow();
		nextRound = true;
		result.text = "0";
		previousbetButton.interactable = true;
		timeBool = true;
		oneTime = false;
		betMoneyTarget = 0;
		tickSound.Play();
		touchDisable.SetActive(false);
		submitBet = false;
		StartCoroutine(lastfiveAPI());
		StartCoroutine(balanceAPI());

		if (timer < 10)
		{
			touchDisable.SetActive(true);
		}


		previousbetButton.gameObject.SetActive(true);



	}
	[Serializable]
	public class cancelBetclass
	{
		public string Message;
		public float Balance;
	}
	[Serializable]
	public class cancelbetarray
	{
		public cancelBetclass[] api_result;
	}

	/// <summary>
	/// Deletes the last ticket on the server. On success it renames the printed file by dropping
	/// its last four characters and appending "  deleted.pdf"; for example, a path ending in
	/// 123.pdf becomes 123  deleted.pdf. The balance then comes from the reply. A network error is
	/// only logged here.
	/// </summary>
	IEnumerator cancelBetAPI()
	{

		cancelbetarray cancelObj = new cancelbetarray();

		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);
		Debug.Log(loginID.urlFour + "Fun_delete_last_ticket/?retailerid=" + loginID.logedId + "&drawid=" + ticketNumprint);




		yield return www.SendWebRequest();

		Debug.Log(www.downloadHandler.text);

		if (www.error != null)
		{
			Debug.Log("Error" + www.error);

		}
		else
		{
			cancelObj = JsonUtility.FromJson<cancelbetarray>(www.downloadHandler.text);
			string x = Print.path.Substring(0, Print.path.Length - 4);


			File.Move(Print.path, x + "  deleted.pdf");
			buttonLogic.mainMoney = cancelObj.api_result[0].Balance;
			mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
			touchDisable.SetActive(false);
			deleteButton.interactable = false;
			submitBet = false;
			cancelbetClear();

		}
	}
	/// <summary>
	/// Claims only when abinfo reports a winning scan; in every case the scanned text is cleared,
	/// either here or after the claim reply.
	/// </summary>
	public void claimPointsFunc()
	{
		if (abinfo.youWin)
		{
			StartCoroutine(claimPointsApi());
			abinfo.youWin = false;
		}
		else
		{
			abinfo.scanNum.text = "";
		}

	}
	[Serializable]
	public class claimPoints
	{
		public string Status;
		public float BALANCE_POINTS;
	}
	[Serializable]
	public class claimpointsArray
	{
		public claimPoints[] Get_ClaimDetails_Result;
	}
	IEnumerator claimPointsApi()
	{
		claimpointsArray claimArr = new claimpointsArray();
		Debug.Log(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNumfield.text.Substring(2));
		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_ClaimDetails/?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNumfield.text.Substring(2));
		yield return www.SendWebRequest();
		if (www.error != null)
		{
			loginID.networkError = "Slow Connection Detected";
			Debug.Log("Error" + www.error);
			SceneManager.LoadScene("loginSlow");
		}
		else
		{
			claimArr = JsonUtility.FromJson<claimpointsArray>(www.downloadHandler.text);


			Debug.Log(www.downloadHandler.text);

			buttonLogic.mainMoney = claimArr.Get_ClaimDetails_Result[0].BALANCE_POINTS;
			mainMoneyText.text = buttonLogic.mainMoney.ToString();
			abinfo.scanNum.text = "";
		}

	}
	IEnumerator extraRotation()
	{
		yield return new WaitForSeconds(1);
		corouOver = true;
	}

	/// <summary>
	/// openResults selects today's month and day before querying. Its day list has only the 31 and
	/// 30 day cases, and day index 0 also sets the label to 1.
	/// </summary>
	public void dateChange()
	{
		StartCoroutine(otherResultsFunc());
	}
	public void openResults()
	{
		month.value = DateTime.Now.Month - 1;
		if (dayContain.Contains(month.value))
		{
			day.ClearOptions();
			for (int i = 1; i < 32; i++)
			{
				if (i < 10)
				{
					day.options.Add(new TMP_Dropdown.OptionData("0" + i.ToString()));
				}
				else
				{
					day.options.Add(new TMP_Dropdown.OptionData(i.ToString()));
				}
			}
		}
		else
		{
			day.options.Clear();
			for (int i = 1; i < 31; i++)
			{
				if (i < 10)
				{
					day.options.Add(new TMP_Dropdown.OptionData("0" + i.ToString()));
				}
				else
				{
					day.options.Add(new TMP_Dropdown.OptionData(i.ToString()));
				}
			}
		}
		day.value = DateTime.Now.Day - 1;
		if (day.value == 0)
		{
			label.text = "1";
		}

		StartCoroutine(otherResultsFunc());
	}
	[Serializable]
	public class resultApi
	{
		public string result;
		public string drawtimeFULL;
		public string drawtime;
		public string STATUS;
		public string NARRATION;
		public string number;
		public int winningpoints;
		public string wintype;
	}
	[Serializable]
	public class resultsApi
	{
		public resultApi[] api_result;
	}
	/// <summary>
	/// Removes every result row shown under indiParent.
	/// </summary>
	public void clearResult()
	{
		foreach (Transform child in indiParent.transform)
		{
			Destroy(child.gameObject);
		}
	}
	/// <summary>
	/// Requests results for the chosen date, built as "20" followed by the year option text, then
	/// the month and day option texts joined by dashes. Each record becomes a row; the fifth and
	/// sixth characters of its result pick the image, so "07" there selects imageRef[7]. On error
	/// this goes to scene 0 rather than loginSlow.
	/// </summary>
	IEnumerator otherResultsFunc()
	{
		resultsApi resApi = new resultsApi();

		UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Fun_GET_sp_searchresult_datewise?DRAWDATE1=20" + year.options[year.value].text + "-" + month.options[month.value].text + "-" + day.options[day.value].text);

		Debug.Log(loginID.urlFour + "Fun_GET_sp_searchresult_datewise?DRAWDATE1=20" + year.options[year.value].text + "-" + month.options[month.value].text + "-" + day.options[day.value].text);

		yield return www.SendWebRequest();

		if (www.error != null)
		{
			loginID.networkError = "Slow Connection Detected";
			Debug.Log("Error" + www.error);

			SceneManager.LoadScene(0);
		}
		else
		{
			Debug.Log(www.downloadHandler.text);
			resApi = JsonUtility.FromJson<resultsApi>(www.downloadHandler.text);
			dateClear.text = "20" + year.options[year.value].text + " - " + month.options[month.value].text + " - " + day.options[day.value].text;

			foreach (Transform child in indiParent.transform)
			{
				Destroy(child.gameObject);
			}
			for (int i = 0; i < resApi.api_result.Length; i++)
			{
				indiResultAtwo indi = Instantiate(indiObj, indiParent).GetComponent<indiResultAtwo>();
				indi.nums.text = resApi.api_result[i].drawtime + " " + resApi.api_result[i].wintype;
				indi.image.sprite = abinfo.imageRef[int.Parse(resApi.api_result[i].result.Substring(4, 2))];


			}

		}
	}
	/// <summary>
	/// Next draw time from the last lastfiveAPI reply, whose minute wheelFix compares against
	/// localRoundCount.
	/// </summary>
	public DateTime dateValue5;
	/// <summary>
	/// Win type of the current result; any value other than "1X" shows the multiplier banner when
	/// the spin stops.
	/// </summary>
	public string winType;
}
