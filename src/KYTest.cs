/*
 * A keyboard test harness that drives an Animator from a table of key bindings. Each AnimatorName
 * pairs an Animator parameter with a key and a PKind. Every frame KYTest scans the table, raising
 * the parameter on key down and clearing it on key up. With testUseModelAnimator set, Bool entries
 * go to ModelAnimator.Play on key down instead, and their key up does nothing.
 */
using UnityEngine;

[System.Serializable]
public class AnimatorName : object
{
	public string parameterName;
	
	public KeyCode nameKey;
	
	public PKind kind;
	
	/// <summary>
	/// Parameterless instances default to the Bool kind.
	/// </summary>
	public AnimatorName ()
	{
		this.kind = PKind.Bool;
	}
	
	public AnimatorName (string _name, KeyCode _key, PKind _kind)
	{
		this.parameterName = _name;
		this.nameKey = _key;
		this.kind = _kind;
	}
}

[System.Serializable]
public class KYTest : MonoBehaviour
{
	/// <summary>
	/// Space and C both drive "Shot", so releasing either one clears it even while the other is
	/// held.
	/// </summary>
	public AnimatorName[] myAnimator = new AnimatorName[] {new AnimatorName("Shot", KeyCode.Space, PKind.Bool ), new AnimatorName("Shot", KeyCode.C, PKind.Bool ),
		new AnimatorName("Run", KeyCode.UpArrow, PKind.Bool ), new AnimatorName("Run Left", KeyCode.LeftArrow, PKind.Bool ), new AnimatorName("Run Right", KeyCode.RightArrow, PKind.Bool ),
		new AnimatorName("Change", KeyCode.E, PKind.Bool ), new AnimatorName("Reload", KeyCode.R, PKind.Bool ), new AnimatorName("Load", KeyCode.X, PKind.Bool )};
	
	protected Animator animator;
	
	public bool testUseModelAnimator = false;
	
	public ModelAnimator modelAnimator;

	void Start()
	{
		animator = GetComponent<Animator>();
	
		// Sets every layer's weight to 1 so each layer blends in fully.
		for(int i= 0; i< animator.layerCount; i++)
			animator.SetLayerWeight( i, 1 );
	}

    void Update()
    {
		if (animator)
		{
			for(int i = 0; i < myAnimator.Length ; i++)
			{
				if (Input.GetKeyDown(myAnimator[i].nameKey))
				{
					// Float entries are set to 1 on press and back to 0 on release.
					if (myAnimator[i].kind == PKind.Float)
					{
						animator.SetFloat(myAnimator[i].parameterName, 1);
					}
					else if (myAnimator[i].kind == PKind.Bool)
					{
						if (testUseModelAnimator)
							modelAnimator.Play(myAnimator[i].parameterName);
						else
							animator.SetBool (myAnimator[i].parameterName, true);
					}
				}
				else if ( Input.GetKeyUp(myAnimator[i].nameKey) )
				{
					if (myAnimator[i].kind == PKind.Float)
					{
						animator.SetFloat(myAnimator[i].parameterName, 0);
					}
					else if (!testUseModelAnimator)
						animator.SetBool (myAnimator[i].parameterName, false);
				}
			}
		}
    }
}
