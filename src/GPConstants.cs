/*
 * Holds named string constants for collection types, in three blocks. The value of each constant
 * is exactly its own name.
 */
using UnityEngine;

/// <summary>
/// Has only const members, so no instance is needed. Const values are inlined at compile time into
/// every assembly that uses them, so changing one needs those callers rebuilt.
/// </summary>
public class GPConstants  {

	//in built collection types
	public const string X_SCORE 					= "X_SCORE";
	public const string X_SCORE_PER_MINUTE 			= "X_SCORE_PER_MINUTE";
	public const string X_POINTS_PER_USER 			= "X_POINTS_PER_USER";
	public const string X_GOALS 					= "X_GOALS";
	public const string X_TIME 						= "X_TIME";
	public const string X_DISTANCE 					= "X_DISTANCE";
	public const string X_DISTANCE_TRAVELED 		= "X_DISTANCE_TRAVELED";
	public const string X_DISTANCE_RAN 				= "X_DISTANCE_RAN";
	public const string X_DISTANCE_WALKED 			= "X_DISTANCE_WALKED";
	public const string X_DISTANCE_DRIVEN 			= "X_DISTANCE_DRIVEN";
	public const string X_DISTANCE_SWAM 			= "X_DISTANCE_SWAM";
	public const string X_DISTANCE_FLOWN 			= "X_DISTANCE_FLOWN";
	public const string X_BEST_TIME 				= "X_BEST_TIME";
	public const string X_FASTEST_TIME 				= "X_FASTEST_TIME";
	public const string X_MOST_TIME 				= "X_MOST_TIME";
	public const string X_LONGEST_TIME 				= "X_LONGEST_TIME";
	public const string X_QUICK_TIME 				= "X_QUICK_TIME";
	public const string X_TIME_SPENT 				= "X_TIME_SPENT";
	public const string X_TIME_PLAYED 				= "X_TIME_PLAYED";
	public const string X_TIME_PRACTICED 			= "X_TIME_PRACTICED";

	/// <summary>
	/// This block covers points, goals, steps, best scores and completions. Its strings follow the
	/// same rule as the first block.
	/// </summary>
	public const string X_POINTS 					= "X_POINTS";
	public const string X_GOAL 						= "X_GOAL";
	public const string X_STEPS 					= "X_STEPS";
	public const string X_MOST_POINTS 				= "X_MOST_POINTS";
	public const string X_HIGHEST_SCORE 			= "X_HIGHEST_SCORE";
	public const string X_SCORE_VALUE 				= "X_SCORE_VALUE";
	public const string X_BEST_SCORE 				= "X_BEST_SCORE";
	public const string X_TOTAL_SCORE_EARNED 		= "X_TOTAL_SCORE_EARNED";
	public const string X_COMPLETED_PUZZLES 		= "X_COMPLETED_PUZZLES";
	public const string X_COMPLETED_GAMES 			= "X_COMPLETED_GAMES";
	public const string X_TEST_VALUE 				= "X_TEST_VALUE";

	/// <summary>
	/// This block covers per-execution, per-match, per-run and per-round values. Each is spelled
	/// exactly like its constant name.
	/// </summary>
	public const string X_POINTS_PER_EXECUTION 		= "X_POINTS_PER_EXECUTION";
	public const string X_SCORE_PER_MATCH 			= "X_SCORE_PER_MATCH";
	public const string X_POINTS_PER_RUN 			= "X_POINTS_PER_RUN";
	public const string X_POINTS_PER_ROUND 			= "X_POINTS_PER_ROUND";
}
