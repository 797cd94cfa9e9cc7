/*
 * Turns result status codes into display strings. The static constructor fills a lookup table
 * once, and GetStatus reads from it. The codes are grouped as network and snapshot errors, match
 * errors, quest errors, success results and app-state results. Each stored string equals its
 * code's enum name, and a code missing from the table falls back to ToString.
 */
using UnityEngine;
using System.Collections.Generic;


public static class GPResultManager {

	/// <summary>
	/// Shared by every caller. It is written only in the static constructor, so lookups made after
	/// type initialization see the full table.
	/// </summary>
	private static Dictionary<GP_ResultsStatusCodes, string> message =  new Dictionary<GP_ResultsStatusCodes, string>();
	/// <summary>
	/// Runs once, before the class is first used. Dictionary.Add throws on a key that is already
	/// present, so each code may appear here only once. A repeated code would make type
	/// initialization fail, and every later GetStatus call would then throw.
	/// </summary>
	static GPResultManager() {
		
		message.Add(GP_ResultsStatusCodes.RESOLUTION_REQUIRED, "RESOLUTION_REQUIRED");
		message.Add(GP_ResultsStatusCodes.NETWORK_ERROR_NO_DATA, "NETWORK_ERROR_NO_DATA");
		message.Add(GP_ResultsStatusCodes.NETWORK_ERROR_STALE_DATA, "NETWORK_ERROR_STALE_DATA");
		message.Add(GP_ResultsStatusCodes.NETWORK_ERROR_OPERATION_FAILED, "NETWORK_ERROR_OPERATION_FAILED");
		message.Add(GP_ResultsStatusCodes.NETWORK_ERROR_OPERATION_DEFERRED, "NETWORK_ERROR_OPERATION_DEFERRED");
		message.Add(GP_ResultsStatusCodes.DEVELOPER_ERROR, "DEVELOPER_ERROR");
		message.Add(GP_ResultsStatusCodes.LICENSE_CHECK_FAILED, "LICENSE_CHECK_FAILED");
		message.Add(GP_ResultsStatusCodes.TIMEOUT, "TIMEOUT");
		message.Add(GP_ResultsStatusCodes.SNAPSHOT_NOT_FOUND, "SNAPSHOT_NOT_FOUND");
		message.Add(GP_ResultsStatusCodes.SNAPSHOT_CONTENTS_UNAVAILABLE, "SNAPSHOT_CONTENTS_UNAVAILABLE");
		message.Add(GP_ResultsStatusCodes.SNAPSHOT_CONFLICT_MISSING, "SNAPSHOT_CONFLICT_MISSING");
		message.Add(GP_ResultsStatusCodes.SNAPSHOTS_CLIENT_RECONNECT_REQUIRED, "SNAPSHOTS_CLIENT_RECONNECT_REQUIRED");
		message.Add(GP_ResultsStatusCodes.SNAPSHOTS_NOT_FOUND, "SNAPSHOTS_NOT_FOUND");
		message.Add(GP_ResultsStatusCodes.SNAPSHOTS_ERROR_WHILE_DELETING, "SNAPSHOTS_ERROR_WHILE_DELETING");
		message.Add(GP_ResultsStatusCodes.SNAPSHOT_FOLDER_UNAVAILABLE, "SNAPSHOT_FOLDER_UNAVAILABLE");

		

		
		// Turn-based and general match errors. Codes with and without the TURN_BASED prefix are
		// separate keys.
		message.Add(GP_ResultsStatusCodes.TURN_BASED_MATCH_NOT_FOUND, "TURN_BASED_MATCH_NOT_FOUND");
		message.Add(GP_ResultsStatusCodes.TURN_BASED_TOO_MANY_PENDING_EXCLUSIVE_MATCHES, "TURN_BASED_TOO_MANY_PENDING_EXCLUSIVE_MATCHES");
		message.Add(GP_ResultsStatusCodes.TURN_BASED_TOO_MANY_PENDING_AUTOMATCH_MATCHES, "TURN_BASED_TOO_MANY_PENDING_AUTOMATCH_MATCHES");
		message.Add(GP_ResultsStatusCodes.TURN_BASED_MATCH_ERROR_INACTIVE_MATCH, "TURN_BASED_MATCH_ERROR_INACTIVE_MATCH");
		message.Add(GP_ResultsStatusCodes.TURN_BASED_MATCH_ERROR_INVALID_MATCH_RESULTS, "TURN_BASED_MATCH_ERROR_INVALID_MATCH_RESULTS");
		message.Add(GP_ResultsStatusCodes.TURN_BASED_MATCH_ERROR_ALREADY_REMATCHED, "TURN_BASED_MATCH_ERROR_ALREADY_REMATCHED");
		message.Add(GP_ResultsStatusCodes.TURN_BASED_MATCH_ERROR_INVALID_MATCH_STATE, "TURN_BASED_MATCH_ERROR_INVALID_MATCH_STATE");
		message.Add(GP_ResultsStatusCodes.TURN_BASED_MATCH_ERROR_INVALID_MATCH_PARTICIPANTS, "TURN_BASED_MATCH_ERROR_INVALID_MATCH_PARTICIPANTS");
		message.Add(GP_ResultsStatusCodes.MATCH_ERROR_INVALID_PARTICIPANT_STATE, "MATCH_ERROR_INVALID_PARTICIPANT_STATE");
		message.Add(GP_ResultsStatusCodes.MATCH_ERROR_INACTIVE_MATCH, "MATCH_ERROR_INACTIVE_MATCH");
		message.Add(GP_ResultsStatusCodes.MATCH_ERROR_LOCALLY_MODIFIED, "MATCH_ERROR_LOCALLY_MODIFIED");
		message.Add(GP_ResultsStatusCodes.MATCH_ERROR_INVALID_PARTICIPANT, "MATCH_ERROR_INVALID_PARTICIPANT");
		

		
		message.Add(GP_ResultsStatusCodes.QUEST_NOT_STARTED, "QUEST_NOT_STARTED");
		message.Add(GP_ResultsStatusCodes.QUEST_NO_LONGER_AVAILABLE, "QUEST_NO_LONGER_AVAILABLE");
		message.Add(GP_ResultsStatusCodes.QUEST_NOT_ENDED, "QUEST_NOT_ENDED");
		message.Add(GP_ResultsStatusCodes.QUEST_MILESTONE_ALREADY_CLAIMED, "QUEST_MILESTONE_ALREADY_CLAIMED");
		message.Add(GP_ResultsStatusCodes.QUEST_MILESTONE_CLAIM_FAILED, "QUEST_MILESTONE_CLAIM_FAILED");
		message.Add(GP_ResultsStatusCodes.QUEST_MILESTONE_NOT_COMPLETED, "QUEST_MILESTONE_NOT_COMPLETED");
		message.Add(GP_ResultsStatusCodes.QUEST_MILESTONE_FAILURE_WITH_STATE, "QUEST_MILESTONE_FAILURE_WITH_STATE");
		
  



		
		// NONE and the success codes share this table with the errors, so the string returned by
		// GetStatus alone does not mark success or failure.
		message.Add(GP_ResultsStatusCodes.NONE, "NONE");
		message.Add(GP_ResultsStatusCodes.SUCCESS, "SUCCESS");
		message.Add(GP_ResultsStatusCodes.SUCCESS_CACHE, "SUCCESS_CACHE");
		message.Add(GP_ResultsStatusCodes.SUCCESS_CACHE_STALE, "SUCCESS_CACHE_STALE");
		message.Add(GP_ResultsStatusCodes.SNAPSHOT_CONFLICT, "SNAPSHOT_CONFLICT");
		message.Add(GP_ResultsStatusCodes.SNAPSHOT_NEW, "SNAPSHOT_NEW");
		message.Add(GP_ResultsStatusCodes.SNAPSHOT_ALREADY_EXISTS, "SNAPSHOT_ALREADY_EXISTS");


		//GP_AppState results
		message.Add(GP_ResultsStatusCodes.INTERNAL_ERROR, "INTERNAL_ERROR");
		message.Add(GP_ResultsStatusCodes.INTERRUPTED, "INTERRUPTED");
		message.Add(GP_ResultsStatusCodes.WRITE_OUT_OF_DATE_VERSION, "WRITE_OUT_OF_DATE_VERSION");
		message.Add(GP_ResultsStatusCodes.WRITE_SIZE_EXCEEDED, "WRITE_SIZE_EXCEEDED");
		message.Add(GP_ResultsStatusCodes.STATE_KEY_NOT_FOUND, "STATE_KEY_NOT_FOUND");
		message.Add(GP_ResultsStatusCodes.STATE_KEY_LIMIT_EXCEEDED, "STATE_KEY_LIMIT_EXCEEDED");
		message.Add(GP_ResultsStatusCodes.CLIENT_RECONNECT_REQUIRED, "CLIENT_RECONNECT_REQUIRED");

	}
	
	/// <summary>
	/// Returns the mapped string; for example, TIMEOUT gives "TIMEOUT". For an unmapped code,
	/// ToString gives the member name if the value is named, or its digits, such as "12345", if it
	/// is not.
	/// </summary>
	public static string GetStatus(GP_ResultsStatusCodes code) {
		
		// Checking ContainsKey first avoids the KeyNotFoundException that the indexer throws for
		// an absent key.
		if(message.ContainsKey(code)) {
			return message[code];
		} else {
			return code.ToString();
		}
	}

}
