/*
 * Keys quests by Id and stores a status code alongside them. A duplicate Id makes Init throw. The
 * quests property builds a new list on each call, and quest returns the first value in the
 * dictionary, or null when it is empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class GP_QuestsResult {
    
    private Dictionary<string, GP_Quest> _lists = new Dictionary<string, GP_Quest>(); 
	private int _status;

	public void Init(List<GP_Quest> quests, int status) {
		foreach(GP_Quest quest in quests)  {
			_lists.Add(quest.Id, quest);
		}


        _status = status;
	}

    public int status {
        get {
            return _status;
        }
    }

    public List<GP_Quest> quests {
		get {
			return new List<GP_Quest>( _lists.Values);
		}
	}

    public GP_Quest quest {
		get {
			foreach(GP_Quest quest in _lists.Values) {
				return quest;
			}
			return null;
		}
	}
}
