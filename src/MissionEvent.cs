/*
 * Holds one mission slot as five ints and converts it to and from a five-element int array in
 * field order. An index of -1 means the slot is empty. eventState 2 is awaiting its award, 3 is
 * awarded and 4 is hidden; award never lowers the state.
 */
using System;

[System.Serializable]
public class MissionEvent {
	
	public int index;
	public int eventID;
	public int eventState;
	public int rewardKind;
	public int number;
	
	public MissionEvent(int _idx, int _event_id, int _state, int _reward, int _num) {
		index = _idx;
		eventID = _event_id;
		eventState = _state;
		rewardKind = _reward;
		number = _num;
	}
	
	/// <summary>
	/// Starting a new event resets both its state and its count to 0.
	/// </summary>
	public virtual void setMissionEvent(int _idx, int _event_id, int _reward) {
		index = _idx;
		eventID = _event_id;
		eventState = 0;
		rewardKind = _reward;
		number = 0;
	}
	
	public virtual bool getHasMissionEvent() {
		return index!=-1;
	}
	
	public virtual bool getCanChangeEvent() {
		return eventState>=3;
	}
	
	public virtual bool getIsHide() {
		return eventState==4;
	}
	
	public virtual bool checkAward() {
		return (eventState==2);
	}
	
	public virtual void award() {
		// Only raises the state to 3, so a hidden event (4) stays hidden.
		if(eventState<3) eventState = 3;
	}
	
	public virtual void hide() {
		eventState = 4;
	}
	
	public virtual int[] ToIntAry() {
		int[] _int = {index, eventID, eventState, rewardKind, number};
		return _int;
	}
	
	/// <summary>
	/// The array needs at least five elements, in the same order that ToIntAry writes them.
	/// </summary>
	public virtual void SetByIntAry(int[] _int) {
		index = _int[0];
		eventID = _int[1];
		eventState = _int[2];
		rewardKind = _int[3];
		number = _int[4];
	}
}
