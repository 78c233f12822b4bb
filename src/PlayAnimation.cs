/// <summary>
/// A combination ModelAnimation plays: its name and the clips it is made of.
/// </summary>
public class PlayAnimation {
	public string aniName;
	public string[] aniList;

	public PlayAnimation(string _aniName,string[] _aniList)
	{
		aniName=_aniName;
		aniList=_aniList;
	}
}
