/*
 * Drives the legacy Animation component of a character through combinations of clips written as
 * comma-separated names, such as "stand,aim_assault,shot_assault", where each name fills one slot.
 * Start adds an optional group of clips and gives every clip in the static myAnimation table its
 * wrap mode, blend mode, layer, weight and mixing transforms, leaving it disabled. Play compares
 * the new combination slot by slot with the last one. It keeps looping clips that stay in their
 * slot, parks or stops replaced ones, and queues the rest. Update starts the queued clips through
 * PlayMyAnimation and clears isPlay once the combination has finished. OnGUI is a test panel that
 * steps through testPlayAni and prints the state of every table clip.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ModelAnimation : MonoBehaviour {
	/// <summary>
	/// Groups of clips keyed by aniName; Start adds the clips of the group whose aniName equals
	/// dynamicAnimation.
	/// </summary>
	public GroupAnimation[] groupAnimation = new GroupAnimation[1];
	/// <summary>
	/// Bones picked by position from each table entry's tfsIndex, so {1} uses the second element;
	/// indexes past the end and null elements are skipped.
	/// </summary>
	public Transform[] mixTFS;

	/// <summary>
	/// Clip names waiting to be started; Play appends to the end and Update takes from the front.
	/// </summary>
	UnityScript.Lang.Array  savePlayAniArray = new UnityScript.Lang.Array();

	/// <summary>
	/// Real-time moment before which Update starts no further queued clip.
	/// </summary>
	float times = 0;
	/// <summary>
	/// Last requested combination with its clip per slot; while aniName is empty nothing has been
	/// requested, so Play skips the slot comparison.
	/// </summary>
	PlayAnimation  savePlayAni = new PlayAnimation(String.Empty, new String[]{String.Empty});
	AnimationState  saveAniState = null;

	/// <summary>
	/// -1 makes every clip use its table fade time; any other value is the fade used for once,
	/// clamp and default clips.
	/// </summary>
	float  saveFadeTime = -1;
	/// <summary>
	/// When above zero, Update rewinds a running once-type clip to 0 as it reaches saveFadeTime
	/// seconds, then clears this so the rewind happens once per Play.
	/// </summary>
	int  saveAddCrossFadeTime = 0;

	public bool  isPlay = false;
	/// <summary>
	/// Starts at -0.02 on each Play and counts up while isPlay is true.
	/// </summary>
	public float  playTime = 0;
	/// <summary>
	/// Length of the longest clip that the last Play queued.
	/// </summary>
	public float  length = 0;
	public float  speed = 1;
	/// <summary>
	/// Group name that Start reads once and passes to AddAnimationClip.
	/// </summary>
	public string  dynamicAnimation = "assault";

	/// <summary>
	/// Index into testPlayAni chosen in the panel; -1 until a button picks one.
	/// </summary>
	public int testIndexAni = -1;

	float testCrossFadeTime = -1;

	int testTimeQueuedAnimateion = 0;

	[System.NonSerialized]
	public static bool  isShow = false;

	[System.NonSerialized]
	public static MyAnimation[] myAnimation = new MyAnimation[] {
		new MyAnimation("aim_assault", WrapMode.Loop, AnimationBlendMode.Blend, 21, 0, String.Empty, true, new int[] {1}, 0.3f),

		new MyAnimation("aim_snipe", WrapMode.Once, AnimationBlendMode.Blend, 21, 0, String.Empty, true, new int[] {1}, 0.3f),

		new MyAnimation("change_assault", WrapMode.Once, AnimationBlendMode.Blend, 22, 0, String.Empty, true, new int[] {1}, 0),

		new MyAnimation("hold_assault", WrapMode.Loop, AnimationBlendMode.Blend, 22, 0, String.Empty, true, new int[] {1}, 0.3f),

		new MyAnimation("hurt1", WrapMode.Once, AnimationBlendMode.Additive, 33, 1, String.Empty, true, new int[] {1}, 0.1f),

		new MyAnimation("hurt2", WrapMode.Once, AnimationBlendMode.Additive, 33, 1, String.Empty, true, new int[] {1}, 0.1f),

		new MyAnimation("idle", WrapMode.Loop, AnimationBlendMode.Additive, 20, 0, String.Empty, true, new int[1], 0.3f),

		new MyAnimation("idle kneel", WrapMode.Loop, AnimationBlendMode.Additive, 20, 0, String.Empty, true, new int[1], 0.3f),

		new MyAnimation("kneel", WrapMode.Loop, AnimationBlendMode.Blend, 3, 0, String.Empty, false, new int[1], 0.3f),

		new MyAnimation("load_assault", WrapMode.Once, AnimationBlendMode.Blend, 22, 0.5f, String.Empty, true, new int[] {1}, 0.1f),

		new MyAnimation("reload_assault", WrapMode.Once, AnimationBlendMode.Blend, 22, 0, String.Empty, true, new int[] {1}, 0.3f),

		new MyAnimation("run", WrapMode.Loop, AnimationBlendMode.Blend, 1, 0, String.Empty, false, new int[1], 0.3f),

		new MyAnimation("run left", WrapMode.Loop, AnimationBlendMode.Blend, 1, 0, String.Empty, false, new int[1], 0.3f),

		new MyAnimation("run left top", WrapMode.Loop, AnimationBlendMode.Additive, 25, 0, "run left", true, new int[] {1}, 0.3f),

		new MyAnimation("run right", WrapMode.Loop, AnimationBlendMode.Blend, 1, 0, String.Empty, false, new int[1], 0.3f),

		new MyAnimation("run right top", WrapMode.Loop, AnimationBlendMode.Additive, 25, 0, "run right", true, new int[] {1}, 0.3f),

		new MyAnimation("run top", WrapMode.Loop, AnimationBlendMode.Additive, 21, 0, "run", true, new int[] {1}, 0.3f),

		new MyAnimation("shot_assault", WrapMode.Once, AnimationBlendMode.Additive, 23, 1, String.Empty, true, new int[] {1}, 0),

		new MyAnimation("stand", WrapMode.Loop, AnimationBlendMode.Blend, 1, 0.5f, String.Empty, false, new int[1], 0.3f),
	};

	[System.NonSerialized]
	public static String[] testPlayAni = new String[] {
		"stand,aim_assault,idle",
			"stand,aim_assault,shot_assault",
			"stand,load_assault",
			"stand,reload_assault",
			"stand,change_assault",

			"run,hold_assault,run top",

			"run left,run left top,aim_assault",
			"run left,run left top,aim_assault,shot_assault",
			"run left,load_assault",
			"run left,reload_assault",
			"run left,change_assault",

			"kneel,aim_assault,shot_assault",
			"kneel,aim_assault,idle kneel",
			"kneel,load_assault",
			"kneel,reload_assault",

			"stand,aim_assault,hurt1",
			"stand,aim_assault,hurt2",
			"kneel,aim_assault,hurt1",
			"kneel,aim_assault,hurt2",
	};

	[System.NonSerialized]
	public static float testSpeed = 1;

	public virtual void  Start  ()  {
		// Clips are added before the loop below so that their states are configured as well.
		AddAnimationClip(dynamicAnimation);
		Stop();

		GetComponent<Animation>().wrapMode = WrapMode.Loop;

		int i;
		foreach (MyAnimation myAni in myAnimation) {
			// Each clip starts disabled with its table settings, so nothing plays until
			// PlayMyAnimation enables it.
			AnimationState state = GetComponent<Animation>()[myAni.clipName];
			if (state == null) continue;

			state.enabled = false;
			state.wrapMode = myAni.wrapMode;
			state.blendMode = myAni.blendMode;
			state.layer = myAni.layer;
			state.weight = myAni.weight;


			// A mixing transform limits the clip to that bone and its children; new int[1] holds
			// {0}, the first bone.
			if (myAni.addMixing && mixTFS.Length > 0) {
				i = 0;
				for ( ; i<myAni.tfsIndex.Length ; i++ )
					if ( myAni.tfsIndex[i] < mixTFS.Length && mixTFS[myAni.tfsIndex[i]] != null )
						state.AddMixingTransform(mixTFS[myAni.tfsIndex[i]]);

			}
		}
	}

	public virtual void  Update  ()  {
		if (isPlay) playTime += Time.deltaTime;

		// Queued clips start one at a time, at most one per 0.1 s of real time, so timeScale has
		// no effect here. For example, three names start at about t, t+0.1 and t+0.2. The end
		// check below waits until the queue is empty.
		if (savePlayAniArray.length > 0) {
			if (times >= Time.realtimeSinceStartup) return;

			times = Time.realtimeSinceStartup + 0.1f;
			PlayMyAnimation(String.Empty + savePlayAniArray[0]);
			savePlayAniArray[0] = null;
			savePlayAniArray.RemoveAt(0);
		} else if (isPlay) {
			// dis counts finished slots. A once, default or clamp clip counts once the component
			// has disabled it at its end. A clip with any other wrap mode counts at once because
			// it never ends.
			int dis = 0;
			int i;
			for (i = 0 ; i<savePlayAni.aniList.Length ; i++) {
				AnimationState state = GetComponent<Animation>()[savePlayAni.aniList[i]];
				if (state == null) continue;


				if (state.wrapMode == WrapMode.Once ||
				    state.wrapMode == WrapMode.Default ||
				    state.wrapMode == WrapMode.Clamp) {
					if (!state.enabled) {
						dis++;
						continue;
					}
					// For example, Play("stand,load_assault", 0.3f, 1) jumps load_assault back to
					// 0 when it reaches 0.3 s, after which it plays to its end.
					if (saveAddCrossFadeTime > 0) {
						if (state.time < saveFadeTime) continue;
						saveAddCrossFadeTime = 0;
						state.time = 0;
					}
				} else dis++;
			}

			// The combination is still running while any counted clip has not finished.
			if (dis != savePlayAni.aniList.Length) 
				return;

			if (saveAniState != null) {
				if (!saveAniState.enabled) {
					isPlay = false;
					saveFadeTime = -1;
				} else if (saveAddCrossFadeTime > 0) {
					if (saveAniState.time >= saveFadeTime) {
						saveAddCrossFadeTime = 0;
						saveAniState.time = 0;
					}
				}
			} else {
				// Without a saved state the combination is over, so the fade returns to the table
				// default.
				isPlay = false;
				saveFadeTime = -1;
			}

			if (!isPlay) {
				// Disables the clips that Play parked on layer -1 and puts them back on their own
				// layers.
				StopAniLayer(-1);
			}
		}
	}

	public virtual void SetDynamicAnimationName(string _name)  {
		dynamicAnimation = _name;
	}            

	public virtual void AddAnimationClip( string clip_name )
	{
		// Adds the clips of the group whose aniName equals clip_name, each under its own clip
		// name; an empty name adds nothing.
		int i = 0;
		int j = 0;
		if(clip_name == String.Empty)
			return;

		for ( ; i<groupAnimation.Length ; i++ )
		{
			if(groupAnimation[i].aniName == clip_name)
				for ( ; j<groupAnimation[i].anis.Length ; j++ )
					transform.GetComponent<Animation>().AddClip( groupAnimation[i].anis[j], groupAnimation[i].anis[j].name);

		}
	}

	/// <summary>
	/// Enables the named clip with its table settings and cross-fades to it; a name that is not in
	/// the table does nothing.
	/// </summary>
	public virtual void PlayMyAnimation  ( string name )  {
		foreach (MyAnimation myAni in myAnimation) {
			if (name == myAni.clipName) {
				AnimationState state = GetComponent<Animation>()[myAni.clipName];
				state.enabled = true;		
				state.wrapMode = myAni.wrapMode;
				state.blendMode = myAni.blendMode;
				state.layer = myAni.layer;
				state.weight = myAni.weight;

				if (myAni.syncName != String.Empty && GetComponent<Animation>()[myAni.syncName] != null) {
					// A synced clip starts just ahead of its base clip: if "run" is at 0.50 s,
					// "run top" starts at 0.53 s.
					state.time = GetComponent<Animation>()[myAni.syncName].time + 0.03f;
				}

				// The caller's fade applies only to clips that end; looping clips always use their
				// table fade time.
				if (saveFadeTime != -1 &&
				    (state.wrapMode == WrapMode.Once ||
				     state.wrapMode == WrapMode.Clamp ||
				     state.wrapMode == WrapMode.Default))
					GetComponent<Animation>().CrossFade(myAni.clipName, saveFadeTime);
				else {
					GetComponent<Animation>().CrossFade(myAni.clipName, myAni.fadeTime);
				}


				break;
			}
		}	
	} 



	public virtual void Stop() { 
		GetComponent<Animation>().Stop();
	}

	/// <summary>
	/// Disables every table clip that is present, with no fade and no change to its time.
	/// </summary>
	public virtual void StopAni()
	{
		foreach (MyAnimation myAni in myAnimation)
		{
			AnimationState state = GetComponent<Animation>()[myAni.clipName];
			if (state == null) continue;
			state.enabled = false;
		}
	}

	/// <summary>
	/// Disables the enabled clips that are on _layer and restores each one's table layer.
	/// </summary>
	public virtual void StopAniLayer   ( int _layer )  {
		bool _isEnabled = true;

		foreach (MyAnimation myAni in myAnimation) {
			AnimationState state = GetComponent<Animation>()[myAni.clipName];

			if (state == null) continue;
			if (state.enabled != _isEnabled) continue;

			if (state.layer == _layer) {
				state.enabled = false;
				state.layer = myAni.layer;
			}

			// For each clip that was enabled at the start of the call, its synced base clip takes
			// over its time, so "run" carries on from where "run top" was.
			if (myAni.syncName != String.Empty) {
				AnimationState aniState = GetComponent<Animation>()[myAni.syncName];
				if (aniState != null) aniState.time = state.time;
			}
		}
	}

	/// <summary>
	/// The shorter overloads pass a fade of -1, meaning table fade times, no rewind and speed 1.
	/// </summary>
	public virtual void Play( string name ) {
		Play(name, -1, 0, 1);
	}	

	public virtual void Play( string name , float fadetime  ) {
		Play(name, fadetime, 0, 1);
	}	

	public virtual void Play( string name , float fadetime , int add_crossfade_time ) {
		Play(name, fadetime, add_crossfade_time, 1);
	}	

	public virtual void Play( string name , float fadetime , int add_crossfade_time, float _speed ) {	
		// An empty name leaves every saved value unchanged.
		if (name == String.Empty) return;

		saveFadeTime = fadetime;
		saveAddCrossFadeTime = add_crossfade_time;
		speed = _speed;

		playTime = -0.02f;

		// Each name is a slot; slot i is compared with slot i of the previous request.
		String[] _names = name.Split(new char[] { ',' });
		float maxLength = 0;
		int i = 0;
		for  ( ; i<_names.Length; i++) {
			AnimationState state = GetComponent<Animation>()[_names[i]];

			if ( state == null )
			{
				if(Debug.isDebugBuild)Debug.LogError("Play name: " + _names[i] + " is Empty!");
				continue;
			}

			if(savePlayAni.aniName != String.Empty)
			{
				if( i<savePlayAni.aniList.Length )
				{
					if(savePlayAni.aniList[i] == _names[i])
					{
						if ( state != null )
						{
							// A looping clip that stays in its slot keeps running; only its speed
							// changes, and it is not queued again, so it does not restart or fade.
							if( state.wrapMode == WrapMode.Loop ||
							    state.wrapMode == WrapMode.ClampForever ||
							    state.wrapMode == WrapMode.PingPong )
							{
								state.speed = speed;
								continue;
							}

							// A same-slot clip that is still running is left alone rather than
							// restarted.
							if(state.enabled)
							{
								continue;
							}

							if(saveAniState != null && saveAniState.name == _names[i] && saveAniState.enabled == true)
							{
								continue;
							}

						}else
						{
							if(Debug.isDebugBuild)Debug.LogError("Animation:" + _names[i] + "is Empty!");
							continue;
						}
					}else
					{
						// A different clip now fills this slot. A running Blend clip is first
						// moved to layer -1 so the new clip overrides it while it fades, and is
						// stopped if it is already there. Update's StopAniLayer(-1) later disables
						// the parked clips. Additive clips stop at once. A missing old clip never
						// started, so it is handled as one that is not enabled.
						if(GetComponent<Animation>()[savePlayAni.aniList[i]] != null && GetComponent<Animation>()[savePlayAni.aniList[i]].enabled)
						{
							if(GetComponent<Animation>()[savePlayAni.aniList[i]].blendMode == AnimationBlendMode.Blend)
							{
								if(GetComponent<Animation>()[savePlayAni.aniList[i]].layer == -1)
								{
									GetComponent<Animation>().Stop(savePlayAni.aniList[i]);
								} else {
									GetComponent<Animation>()[savePlayAni.aniList[i]].layer = -1;
								}
							} else GetComponent<Animation>().Stop(savePlayAni.aniList[i]);
						} else
						{
							// The old clip never started, so its pending queue entry is removed to
							// keep Update from starting it later; only the first matching entry is
							// removed.
							for(int j = 0 ; j<savePlayAniArray.length ; j++)
							{
								if(Equals(savePlayAniArray[j], savePlayAni.aniList[i]))
								{
									savePlayAniArray.RemoveAt(j);
									break;
								}
							}
						}
					}
				}
			}

			// Only clips that are queued count toward length. When "stand" and "aim_assault" are
			// kept, length comes from the new third clip alone.
			if (maxLength >= state.length) {
			} else {
				maxLength = state.length;
			}


			state.speed = speed;

			// Update starts the clip later, once its turn in the queue comes.
			savePlayAniArray.Add(_names[i]);
			isPlay = true;
		}

		length = maxLength;

		// The loop always ends with i equal to the new slot count, so this stops the extra slots
		// of a longer previous request. For example, going from three names to
		// "stand,load_assault" stops the old third clip.
		if (i < savePlayAni.aniList.Length) {
			for ( ; i<savePlayAni.aniList.Length ; i++ ) {
				GetComponent<Animation>().Stop(savePlayAni.aniList[i]);
			}
		}

		savePlayAni.aniName = name;

		// Stores every name, missing clips included, for the next comparison.
		savePlayAni.aniList = new String[_names.Length];
		for (i = 0 ; i<_names.Length ; i++) savePlayAni.aniList[i] = _names[i];
	}

	public virtual void  OnGUI  ()  {
		float x = 5;
		float y = 5;
		// Both screen sides under 960 give 160 by 40 buttons; otherwise the buttons are 320 by 80.
		float width = Screen.width < 960 && Screen.height < 960 ? 160 : 320;
		float height = Screen.width < 960 && Screen.height < 960 ? 40 : 80;
		float hei = height+5;
		x = Screen.width - width - 5;
		y = 100;
		// Small screens place the first button at y = 100 - 45 = 55.
		y -= hei;	

		if (!isShow) {
			if (GUI.Button(new Rect(x, y, width, height), "Show")) isShow = !isShow;
		} else {
			if (GUI.Button(new Rect(x, y, width, height), "Hide")) isShow = !isShow;
			y += hei;


			GUI.Label(new Rect(30, 10, width, height), savePlayAni.aniName);

			GUI.Label(new Rect(x, y, width/2, height), "CrossFade :" + testCrossFadeTime);
			testCrossFadeTime = GUI.HorizontalSlider(new Rect(x, y+20, width/2, height), testCrossFadeTime, -0.1f, 1);
			// Slider values below zero become -1, which means table fade times.
			if (testCrossFadeTime < 0)testCrossFadeTime = -1;

			x += width/2 + 10;
			GUI.Label(new Rect(x, y, width/2, height), "initTimeQueued :" + testTimeQueuedAnimateion);
			// The int cast truncates, so this reads 1 only at the far right end.
			testTimeQueuedAnimateion = (int)GUI.HorizontalSlider(new Rect(x, y+20, width/2, height), testTimeQueuedAnimateion, 0, 1);
			if (testTimeQueuedAnimateion < 0)testTimeQueuedAnimateion = 0;
			x -= width/2 + 10;
			y += hei;


			GUI.Label(new Rect(x, y, width/2, height), "Speed :" + testSpeed);
			testSpeed = GUI.HorizontalSlider(new Rect(x, y+20, width, height), testSpeed, 0, 5);

			// A new combination can be chosen only when none is playing.
			if (!isPlay) {
				y += hei;
				if (GUI.Button(new Rect(x, y, width, height), "Up Animation")) {
					// The index wraps around: Up from 0 or -1 goes to the last entry, and Down
					// past the end goes to 0.
					if (testIndexAni <= 0) testIndexAni = testPlayAni.Length - 1; else testIndexAni--;

					Play(testPlayAni[testIndexAni], testCrossFadeTime, testTimeQueuedAnimateion, testSpeed);
				}

				y += hei;
				if (GUI.Button(new Rect(x, y, width, height), "Down Animation")) {
					if ( ++testIndexAni >= testPlayAni.Length) testIndexAni = 0;

					Play(testPlayAni[testIndexAni], testCrossFadeTime, testTimeQueuedAnimateion, testSpeed);
				}

				if (testIndexAni >= 0) {
					y += hei;
					if (GUI.Button(new Rect(x, y, width, height), "Play"))
						Play(testPlayAni[testIndexAni], testCrossFadeTime, testTimeQueuedAnimateion, testSpeed);
				}
			}

			string debug = null;

			debug += "name  |  enabled  |  wrapMode  |  blendMode  |  layer  |  weight  |  time | Speed \n";
			foreach (MyAnimation ani in myAnimation) {
				AnimationState state = GetComponent<Animation>()[ani.clipName];
				if (state == null)debug += "*" + String.Format("{0,-14}",ani.clipName) + " is Empty!\n";
				else {
					debug += String.Empty + String.Format("{0,-14}",ani.clipName) + "  ,  " 
						+ state.enabled + "  ,  "
							+ state.wrapMode + "  ,  "
							+ state.blendMode + "  ,  "
							+ state.layer;
					debug += "  ,  " + state.weight + "  ,  " + state.time
						+ "  ,  " + "  ,  " + state.speed + "\n";
				}
			}

			if(saveAniState != null)
			{
				debug += String.Empty + saveAniState.name + "  ,  " 
					+ saveAniState.enabled + "  ,  "
						+ saveAniState.wrapMode + "  ,  "
						+ saveAniState.blendMode + "  ,  "
						+ saveAniState.layer;
				debug += "  ,  " + saveAniState.weight + "  ,  " + saveAniState.time
					+ "  ,  True" + "  " + "\n";
			}
			debug += "saveFadeTime:" + saveFadeTime + "\n";
			debug += "saveAddCrossFadeTime:" + saveAddCrossFadeTime + "\n";
			debug += "playTime:" + playTime + "\n";
			debug += "length:" + length;

			GUI.Label(new Rect(30, 30, width*2, height*5), debug);

			y = hei * 6;
			// Rotates the model by 10 degrees around its vertical axis for each press.
			if (GUI.Button(new Rect(x, y, width/3, height), "Right"))
				transform.Rotate(0, -10, 0);

			x = 0 + width/2;
			if (GUI.Button(new Rect(x, y, width/3, height), "Left"))
				transform.Rotate(0, 10, 0);
		}
	}   
}
