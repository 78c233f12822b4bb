/*
 * Serializable data holders for animator setup: names with counters and layers, lists of
 * interrupting names and state names, and MyAnimatorListSets, which bundles an array of list sets.
 * Each constructor only stores the values it is given.
 */
using UnityEngine;

[System.Serializable]
public class CloseData
{

  public string name;
  public int cnt;

  public CloseData(string _name, int _cnt)
  {
    name = _name;
    cnt = _cnt;
  }

}

[System.Serializable]
public class NeedCloseData
{
  public string name;
  public int layer;
  public string[] interName = new string[1];

  public NeedCloseData(string _name, int _layer, string[] _intName)
  {
    name = _name;
    layer = _layer;
    // Stores the caller's array itself, not a copy, so later changes to that array show through.
    interName = _intName;
  }
}



[System.Serializable]
public class MyAnimatorState
{
  public string name;
  public int layer;
  public float cnt;

  public MyAnimatorState(string _name, int _layer)
  {
    name = _name;
    layer = _layer;
    // The counter always starts at zero, whatever the name or layer.
    cnt = 0;
  }
}

[System.Serializable]
public class MyAnimatorListSet
{
  public string name;
  public int layer;
  public bool interrupt;
  public bool oneTime;
  public string[] interParamName = new string[1];
  public string[] interName = new string[1];
  public string[] stateName = new string[1];

  public MyAnimatorListSet(string _name, int _layer, bool _interrupt, bool _oneTime, string[] _interParamName, string[] _intName, string[] _stateName)
  {
    name = _name;
    layer = _layer;
    interrupt = _interrupt;
    oneTime = _oneTime;
    // All three arrays are the caller's own instances, and each replaces the one-element default.
    interName = _intName;
    stateName = _stateName;
    interParamName = _interParamName;
  }
}

[System.Serializable]
public class MyAnimatorListSets
{
  public MyAnimatorListSet[] animatorData;
  public MyAnimatorListSets(MyAnimatorListSet[] _data)
  {
    animatorData = _data;
  }
}
