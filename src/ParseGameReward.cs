using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Parse;

/// <summary>
/// The gift codes kept on the Parse server: a "GameReward" row a code, with its "type" (0 coins,
/// else cash), "value", "info" and whether it was "received".
/// </summary>
public class ParseGameReward
{
	private static ParseGameReward instance;
	private ParseObject queryResult;

	public static ParseGameReward getInstance()
	{
		if(instance == null)
			instance = new ParseGameReward();
		return instance;
	}

	/// <summary>Looks the code up; getQueryResult then gives its row, or null when there is none.</summary>
	public virtual IEnumerator query(string code)
	{
		queryResult = null;
		Task<IEnumerable<ParseObject>> task = ParseObject.GetQuery("GameReward").WhereEqualTo("code", code).FindAsync();
		while(!task.IsCompleted)
			yield return null;
		if(!task.IsFaulted && !task.IsCanceled)
			queryResult = task.Result.FirstOrDefault();
	}

	public virtual ParseObject getQueryResult()
	{
		return queryResult;
	}

	/// <summary>Marks the code received on the server, so it pays only once.</summary>
	public virtual void updateReceived(ParseObject reward)
	{
		reward["received"] = true;
		reward.SaveAsync();
	}
}
