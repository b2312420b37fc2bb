/*
 * Runs the chopping round: the player chops from the left or the right, the branch sprites on the
 * trunk slide down one log per chop, and a branch reaching the man on his side ends the round.
 * Initialization picks the look and lays out the branches; DoChop drives each chop through Chop
 * and CheckBranchesSides, launches a cut log, scores and recycles branches that leave the screen;
 * ManDead and GameOver then show the results, submit the score and schedule ads. All state is
 * static, and coroutines run on SceneRefs.instance because a static class cannot start them.
 */
using System;
using UnityEngine;
using System.Collections;

public static class GameController {

	

	/// <summary>
	/// Ring of branch sprites from SceneRefs; repositionIndex marks the lowest branch still
	/// tracked, and a recycled branch is restacked above the one before it.
	/// </summary>
	private static GameObject[] spriteList;
	private static GameObject lodgeFront;
	private static GameObject floatFrom;
	private static GameObject floatToRight;
	private static GameObject floatToLeft;

	private static UISpriteAnimation animation;

	
	public static TweenPosition cameraTween;
	
	
	private static float defaultposition=250f;
	/// <summary>
	/// Height of one log: every chop moves all branches down by this much, and gaps between
	/// branches are two to four times it.
	/// </summary>
	private static float chopValue = 180f ;
	private static int repositionIndex = 0 ;
	/// <summary>
	/// Local y below which a branch has left the trunk and can be recycled; a branch below -150
	/// (this plus chopValue) is level with the man.
	/// </summary>
	private static int branchEndPoint  = -330 ;
	
	public static int chopCount = 0;
	public static int levelIndex = 1;
	private static int chopCountCheck=0;
	/// <summary>
	/// Cut-log tween for the next chop; DoChop swaps it for the next of the four cutLogsTweens
	/// after each use.
	/// </summary>
	private static TweenTransform tweenFloatAway=new TweenTransform();
	private static int cutLogIndex=0; 

	private static float hitDuration=0f;
	private static float breathAnimationDelay=.3f;

	private static bool isChopped = false;
	/// <summary>
	/// True when the tracked branch is on the log being cut, so that log is drawn with a branch.
	/// </summary>
	private static bool isBranchedLodge=false;
	/// <summary>
	/// branchSide and manSide both use true for the right: a branch with x &gt;= 0, or a man placed
	/// at x = 185.
	/// </summary>
	private static bool branchSide = true;
	private static bool manSide = false ;

	public static bool isManDead = false ;
	/// <summary>
	/// Lets the new-record cue fire at most once a round; Initialization sets it back to true.
	/// </summary>
	public static bool showNewRecord=true;
	
	public static void OpenScene(){
		
	}
	
	public static void CloseScene(){
		
	}
	
	
	
	public static void Initialization() {
		// SwitchAtlas comes first because ReAdjustBranches, called from InitializeBranches, reads
		// the new currentScene; levelIndex is set before InitializeBranches because the random
		// flips and gaps read that level's entry.
		AtlasController.SwitchAtlas();
		levelIndex=1;
		InitializeBranches();
		repositionIndex=0;
		chopCount=0;
		chopCountCheck=UserData.levels[levelIndex].chops;
		isManDead = false ;
		showNewRecord=true;
SceneRefs.instance.Man.GetComponent<UISprite>().alpha=1;
	SceneRefs.instance.graveSprite.SetActive(false);
		TimeHandler.TimeReset();
		SoundController.instance.SoundReset();
		
	}
	
	
	public static void Update () {
		//game update code here

		if(Time.time-hitDuration>breathAnimationDelay&&isChopped)
		{
			Breath();
			hitDuration=Time.time;
			isChopped=false;
		}

		if(isManDead)
				{
			// Fades the man by 3 alpha per second, so he is fully clear in about a third of a
			// second.
			SceneRefs.instance.Man.GetComponent<UISprite>().alpha-=Time.deltaTime*3;
				}


	}

	public static void Chop()
	{
		if(!Constants.isPlaying)
			return;

		// Runs before the alive check, because it shifts the branches and may set isManDead.
		CheckBranchesSides();
		if(!isManDead)
		{
			TimeHandler.isTimeActivated=true;
			TimeHandler.AddTime();
			
			//increase chop count
			chopCount++;

			hitDuration=Time.time;

			isChopped = true;

			if(chopCount==chopCountCheck)
			{

			// Reaching level 1's total moves to level 2 silently; later totals show LEVEL UP with
			// the level just finished and use its monkeySpeed, e.g. meeting levels[2].chops shows
			// 2 and sets decreaseValue from levels[2].
			if(levelIndex!=1)
			{
				LevelUp(levelIndex);
				
				TimeHandler.decreaseValue=UserData.levels[levelIndex].monkeySpeed;

			}		
				levelIndex++;
				// Clamped to the last entry. chopCount is not reset within a round, so each
				// level's chops value is a running total, met once by the chop that equals it.
				levelIndex=UserData.levels.Count>levelIndex?levelIndex:UserData.levels.Count-1;
				// With four entries, index 3 stays 3 after the clamp, so chopCountCheck repeats a
				// total that chopCount already equals and no further level change happens.
				chopCountCheck=UserData.levels[levelIndex].chops;
				
			}


		}
	}	

	public static void PrepareNextBranch()
	{		
			
			// A branch below -330 has left the trunk: it is moved above its predecessor in the
			// ring (the last element for index 0) by a random gap, and mirrored when CalculateFlip
			// returns -1.
			if(spriteList[repositionIndex].transform.localPosition.y<branchEndPoint)
			{
			int getRandFlipCheck = CalculateFlip();

				if(repositionIndex==0)					
					spriteList[repositionIndex].transform.localPosition = new Vector3(spriteList[repositionIndex].transform.localPosition.x*getRandFlipCheck,spriteList[(spriteList.Length-1)].transform.localPosition.y+CalculateBranchGap(),spriteList[repositionIndex].transform.localPosition.z);
				else
					spriteList[repositionIndex].transform.localPosition = new Vector3(spriteList[repositionIndex].transform.localPosition.x*getRandFlipCheck,spriteList[(repositionIndex-1)].transform.localPosition.y+CalculateBranchGap(),spriteList[repositionIndex].transform.localPosition.z);

				spriteList[repositionIndex].transform.localScale = new Vector3(spriteList[repositionIndex].transform.localScale.x* getRandFlipCheck, spriteList[repositionIndex].transform.localScale.y, spriteList[repositionIndex].transform.localScale.z);	

				spriteList[repositionIndex].transform.localEulerAngles =new Vector3(spriteList[repositionIndex].transform.localEulerAngles.x * getRandFlipCheck,spriteList[repositionIndex].transform.localEulerAngles.y,spriteList[repositionIndex].transform.localEulerAngles.z*getRandFlipCheck);
				// The index may reach spriteList.Length here; CheckBranchesSides wraps it at the
				// start of the next chop.
				repositionIndex++;				
			}			

	}

	public static void CheckBranchesSides() {

		repositionIndex =repositionIndex %  spriteList.Length;

		// The tracked branch below -150 is level with the man: on his side it kills him and
		// nothing moves; otherwise every branch drops one log.
		if( spriteList[repositionIndex].transform.localPosition.y<(branchEndPoint+chopValue))
		{
				if(spriteList[repositionIndex].transform.localPosition.x<0)
					branchSide = false;
				else
					branchSide = true;

				if( (branchSide && manSide) || (!branchSide && !manSide))
				{
					isManDead = true;
		
				}
					else
					for(int i=0;i<spriteList.Length;i++)
					{
						spriteList[i].transform.localPosition = new Vector3(spriteList[i].transform.localPosition.x,spriteList[i].transform.localPosition.y-chopValue , spriteList[i].transform.localPosition.z);
					}

		}
		else
		{
			// The branch was higher, so every branch drops first and then the side test runs; e.g.
			// y -60 becomes -240, which is below -150.
			for(int i=0;i<spriteList.Length;i++)
			{
				spriteList[i].transform.localPosition = new Vector3(spriteList[i].transform.localPosition.x,spriteList[i].transform.localPosition.y-chopValue , spriteList[i].transform.localPosition.z);
			}
			
			if( spriteList[repositionIndex].transform.localPosition.y<(branchEndPoint+chopValue))
			{
				
				if(spriteList[repositionIndex].transform.localPosition.x<0)
					branchSide = false;
				else
					branchSide = true;

				if( (branchSide && manSide) || (!branchSide && !manSide))
				{
					isManDead = true;	
				}			
			}			
		}

		// E.g. a branch at -240 on the far side drops to -420, so the log cut now carries it;
		// DoChop then draws that log with a branch and PrepareNextBranch recycles it.
		if( spriteList[repositionIndex].transform.localPosition.y< (branchEndPoint))
		isBranchedLodge=true;
		else
		isBranchedLodge=false;
		

	}
	
	public static void ReAdjustBranches() {
		for(int i=0;i<spriteList.Length;i++)
		{
			
			// Day looks place branches at x ±175 and the others at ±185; the sign keeps the side,
			// and x = 0 counts as left.
			if(AtlasController.currentScene==AtlasController.Scene.DAY ||
			   AtlasController.currentScene==AtlasController.Scene.SNOW_DAY)
			{
				if(spriteList[i].transform.localPosition.x>0)
					spriteList[i].transform.localPosition = new Vector3(175,spriteList[i].transform.localPosition.y,spriteList[i].transform.localPosition.z);
				else
					spriteList[i].transform.localPosition = new Vector3(-175,spriteList[i].transform.localPosition.y,spriteList[i].transform.localPosition.z);
			}

			else
		{
			if(spriteList[i].transform.localPosition.x>0)
				spriteList[i].transform.localPosition = new Vector3(185,spriteList[i].transform.localPosition.y,spriteList[i].transform.localPosition.z);
			else
				spriteList[i].transform.localPosition = new Vector3(-185,spriteList[i].transform.localPosition.y,spriteList[i].transform.localPosition.z);
		}

		}
	}
	
	public static void InitializeBranches() {
		
		spriteList = SceneRefs.instance.spriteList;
		lodgeFront = SceneRefs.instance.lodgeToggle;

		

		// The int Random.Range(0, 2) gives 0 or 1, which is mapped to -1 or 1 to mirror the whole
		// layout at random.
		float randBoolFlip = Mathf.Floor(UnityEngine.Random.Range(0, 2));
		randBoolFlip = randBoolFlip==0?-1:1;
		UnityEngine.Debug.Log(randBoolFlip);

			
			
			// Multiplies the current x and scale, so the side after this depends on where the
			// branch already sat.
			spriteList[0].transform.localPosition = new Vector3(spriteList[0].transform.localPosition.x* randBoolFlip,defaultposition,spriteList[0].transform.localPosition.z);
			spriteList[0].transform.localScale = new Vector3(spriteList[0].transform.localScale.x*randBoolFlip, spriteList[0].transform.localScale.y, spriteList[0].transform.localScale.z);	
			spriteList[0].transform.localEulerAngles =new Vector3(spriteList[0].transform.localEulerAngles.x*randBoolFlip,spriteList[0].transform.localEulerAngles.y,spriteList[0].transform.localEulerAngles.z*randBoolFlip);

		for (int i=1; i<spriteList.Length; i++) {
			int getRandFlipCheck = CalculateFlip();
			// Each branch stacks above the previous one by a random gap, and CalculateFlip may
			// mirror it relative to the layout-wide flip.
			spriteList[i].transform.localPosition = new Vector3(spriteList[i].transform.localPosition.x*getRandFlipCheck*randBoolFlip,spriteList[(i-1)].transform.localPosition.y+CalculateBranchGap() ,spriteList[i].transform.localPosition.z);
			spriteList[i].transform.localScale = new Vector3(spriteList[i].transform.localScale.x *getRandFlipCheck*randBoolFlip, spriteList[i].transform.localScale.y, spriteList[i].transform.localScale.z);
			spriteList[i].transform.localEulerAngles =new Vector3(spriteList[i].transform.localEulerAngles.x * getRandFlipCheck*randBoolFlip,spriteList[i].transform.localEulerAngles.y,spriteList[i].transform.localEulerAngles.z*getRandFlipCheck*randBoolFlip);
		}

		ReAdjustBranches();
	}
	
	public static int CalculateFlip(){
		// Threshold in percent: flipProb plus a random offset within flipVariance. Example:
		// flipProb 0.3 and flipVariance 0.1 put it between 20 and 40, and rand (0 to 99) at or
		// below it returns -1, mirroring the branch about 30% of the time.
		float flip = (UserData.levels[levelIndex].flipProb*100) + Mathf.Floor(UnityEngine.Random.Range(-UserData.levels[levelIndex].flipVariance*100, UserData.levels[levelIndex].flipVariance*100));
		float rand = Mathf.Floor(UnityEngine.Random.Range(0, 100));
		return (rand>flip)? 1 : -1;
		
	}
	
	public static float CalculateBranchGap(){
		
		// prob2LogGap counts from zero, like prob1LogGap; with 0.5 and 0.8, rand 0–49 gives 360,
		// 50–79 gives 540 and 80–99 gives 720.
		float rand = Mathf.Floor(UnityEngine.Random.Range(0, 100));
		if(rand<UserData.levels[levelIndex].prob1LogGap*100)
			return chopValue*2;
		if(rand>=UserData.levels[levelIndex].prob1LogGap*100){
			if(rand<UserData.levels[levelIndex].prob2LogGap*100){
				return chopValue*3;}}
			return chopValue*4;
		
	}
	
	public static void DoChop(bool moveRight){
		animation = SceneRefs.instance.player.gameObject.GetComponent<UISpriteAnimation>();

	

		// manSide must be set before Chop, since CheckBranchesSides compares it with the branch
		// side.
		manSide = moveRight;

		NGUITools.SetActive(SceneRefs.instance.tapLeft,false);
		NGUITools.SetActive(SceneRefs.instance.tapRight,false);

		Chop();

		// A branch hit during the shift ends the round before any log, sound or score.
		if(isManDead)
		{
			MoveManLeftRight(moveRight);
			ManDead();
			return;
		}
		
		if(	tweenFloatAway == null)
        {
            tweenFloatAway = SceneRefs.instance.cutLogsTweens[0];    
        }

		SoundController.instance.PlayChop();

		animation.framesPerSecond=10;

			if(moveRight){
		MoveManLeftRight(moveRight);

			// Chopping from the right while the log being cut carries a right-hand branch kills
			// the man.
			if(isBranchedLodge && branchSide)
			{
				isManDead = true;
				ManDead();
				return;
			}


			animation.namePrefix="HitAnimation000";
			animation.Reset();
			animation.loop=false;
			animation.enabled = true;

				tweenFloatAway.to.localPosition = new Vector3(-660,-135,0f);
				tweenFloatAway.to.localRotation = new Quaternion(0f,0f,-180f,1f);






		}else {
			MoveManLeftRight(moveRight);
			if(isBranchedLodge && !branchSide)
			{
				isManDead = true;
				ManDead();
				return;
			}
			animation.namePrefix="HitAnimation000";
			animation.Reset();
			animation.loop=false;
			animation.enabled = true;

				tweenFloatAway.to.localPosition = new Vector3(660,-135,0f);
				tweenFloatAway.to.localRotation = new Quaternion(0f,0f,180f,1f);



		}


		if(isBranchedLodge)
			{
				tweenFloatAway.gameObject.GetComponent<UISprite>().spriteName = "lodge_with_branch";
				tweenFloatAway.gameObject.GetComponent<UISprite>().MakePixelPerfect();
			}
		else
			{
				tweenFloatAway.gameObject.GetComponent<UISprite>().spriteName = "lodge_slice";
				tweenFloatAway.gameObject.GetComponent<UISprite>().MakePixelPerfect();
			
			}



		tweenFloatAway.ResetToBeginning();
		tweenFloatAway.PlayForward();
		
		// The four cut-log tweens are used in turn, so a new log can fly while earlier ones
		// finish; cutLogsTweens needs at least four entries.
		cutLogIndex++;
		if(cutLogIndex==4)
			cutLogIndex=0;
		
		tweenFloatAway = null;
		tweenFloatAway= SceneRefs.instance.cutLogsTweens[cutLogIndex];
		// The front log is hidden and then shown again 0.1 s later by ActiveLodgeFront.
		SceneRefs.instance.lodgeToggle.SetActive(false);
		
		SceneRefs.instance.StartCoroutine(ActiveLodgeFront());
		
		Constants.playerData.score++;

		//PLAY SOUND HERE FOR BEST SCORE

		if(Constants.playerData.bestScores<Constants.playerData.score && showNewRecord && Constants.playerData.score>5)
						{
	// The cue plays only when the score passes both the best score and 5.
	showNewRecord=false;
						SoundController.instance.PlayBeatBestScore();
						NGUITools.SetActive(SceneRefs.instance.beatBestScore.gameObject,true);
				
		}

		SceneRefs.instance.score.text = Constants.playerData.score.ToString();
		
		// Runs after the branches have moved, so a branch that has just left the trunk is
		// restacked at once.
		PrepareNextBranch();


	}
	public static void Breath(){
		animation =SceneRefs.instance.player.gameObject.GetComponent<UISpriteAnimation>();
		animation.namePrefix="Idle000";
		animation.Reset();
		animation.loop=true;
		animation.framesPerSecond=3;
		animation.enabled = true;

	}
	
	
	public static IEnumerator ActiveLodgeFront() {
		yield return new WaitForSeconds (0.1f);
		SceneRefs.instance.lodgeToggle.SetActive(true);
	
	}

	static void MoveManLeftRight(bool side) {
		if(side){
			SceneRefs.instance.player.gameObject.transform.localPosition   = new Vector3(185f,-260f,0f);
			SceneRefs.instance.player.flip=UIBasicSprite.Flip.Horizontally;
		}
		else{	
			SceneRefs.instance.player.gameObject.transform.localPosition   = new Vector3(-185f,-260f,0f);
			SceneRefs.instance.player.flip=UIBasicSprite.Flip.Nothing;
		}
	}

	public static IEnumerator waitBeforeDeath() {
		yield return new WaitForSeconds (0.1f);

	// Show gameOver UI
        GameOver();
		SceneRefs.instance.graveSprite.SetActive(true);
NGUITools.SetActive(SceneRefs.instance.smoke,true);

		foreach(TweenPosition tp in SceneRefs.instance.smoke.transform.GetComponentsInChildren<TweenPosition>())
		{
			tp.ResetToBeginning();
			tp.enabled=true;
			tp.PlayForward();
		}
		if(!manSide){
	SceneRefs.instance.graveSprite.transform.localPosition   = new Vector3(-226f,SceneRefs.instance.graveSprite.transform.localPosition.y,SceneRefs.instance.graveSprite.transform.localPosition.z);
		}
		else{	

	SceneRefs.instance.graveSprite.transform.localPosition   = new Vector3(226f,SceneRefs.instance.graveSprite.transform.localPosition.y,SceneRefs.instance.graveSprite.transform.localPosition.z);
		}

	}
	
	public static void ManDead(){
		// Cleared first, so any further Chop returns at once while the death coroutine waits.
		Constants.isPlaying = false;
		SceneRefs.instance.StartCoroutine (waitBeforeDeath());
	}
	
	public static void GameOver(){
		// The best score is raised before it is shown, and before the score is submitted and
		// reset.
		if(Constants.playerData.bestScores<Constants.playerData.score)
		{			
			Constants.playerData.bestScores = Constants.playerData.score;
		}


	SceneRefs.instance.bestScore.text = Constants.playerData.bestScores.ToString();
		SceneRefs.instance.gameOverScore.text = Constants.playerData.score.ToString();

	SceneRefs.instance.timeBar.gameObject.SetActive(false);

		TweenPosition tween=SceneRefs.instance.startGameUI.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.PlayForward();
		
		tween=SceneRefs.instance.gameOverUI.GetComponent<TweenPosition>();
		tween.method=UITweener.Method.BounceIn;
		tween.ResetToBeginning();
		tween.PlayForward();
		
		
		NGUITools.SetActive(SceneRefs.instance.startGameUI,true);
		NGUITools.SetActive(SceneRefs.instance.title,false);
		NGUITools.SetActive(SceneRefs.instance.gameOverUI,true);
		NGUITools.SetActive(SceneRefs.instance.playGameUI,false);

		if(LeaderboardsController.isPlayerAuthenticated()){
			// Submitted before the reset below, which clears the score for the next round.
			LeaderboardsController.submitScore(Constants.playerData.score);
		}
		Constants.playerData.score = 0;
 
		SceneRefs.instance.score.text = Constants.playerData.score.ToString();

	
		// No time left means the round ended on the clock, so the time-over sound plays instead of
		// the log hit.
		if(TimeHandler.time<=0f)
		{
			SoundController.instance.PlayTimeOver();
		}else
		{
		SoundController.instance.PlayLogHit();
		}

		cameraTween=SceneRefs.instance.camera.GetComponent<TweenPosition>();
		cameraTween.ResetToBeginning();
		cameraTween.PlayForward();
		SceneRefs.instance.StartCoroutine (StopShake());

        //Addmob Interstitial
		if(Constants.retries==Constants.askForReviewRetries && !Constants.playerData.isRateUs){
			ComController.RateUs();
		}
		// With showAdRetries 5, an interstitial is requested at retries 2, 7, 12 and shown at 0,
		// 5, 10, so each request comes three rounds before a show.
		if(Constants.retries%Constants.showAdRetries==Constants.showAdRetries-3){
			GoogleAddmobController.RequestAd();
		}
		if(Constants.retries%(Constants.showAdRetries)==0){		
				GoogleAddmobController.ShowInterstitialAd();
		}
		
	}
	
	public static IEnumerator StopShake(){
		yield return new WaitForSeconds (.5f);
		cameraTween.enabled = false;
	}
	
	
	public static void LevelUp(int level){

		UnityEngine.Debug.Log("level up blast out");
		SceneRefs.instance.levelUp.text = "LEVEL UP!\n"+level;
		NGUITools.SetActive(SceneRefs.instance.levelUp.gameObject,true);
		SoundController.instance.PlayLevelup();
		
	}
	
	public static void AnimationReset(bool focus ){
		animation = SceneRefs.instance.player.gameObject.GetComponent<UISpriteAnimation>();
		animation.namePrefix="Idle000";
		animation.Reset();
		animation.loop=false;
		animation.framesPerSecond=0;
		animation.enabled = false;
	}
	
}
