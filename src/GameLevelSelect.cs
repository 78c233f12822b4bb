/*
 * Level button that stores its subLevelIndex in ConstInstance.subLevelSelectIndex, then fades to
 * the scene named by LevelResourceLoader.getLevelName().
 */
using UnityEngine;

public class GameLevelSelect : MonoBehaviour {
  public int subLevelIndex;

  public void LoadLevel() {
    ConstInstance.subLevelSelectIndex = subLevelIndex;
    if (Debug.isDebugBuild) Debug.Log(" GameLevelSelect LoadLevel() ConstInstance.subLevelSelectIndex = " + ConstInstance.subLevelSelectIndex);
    ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
  }
}
