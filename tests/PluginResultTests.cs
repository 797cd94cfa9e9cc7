/*
 * Builds the result wrappers of the Google Play and Game Center plugins from plain values or JSON,
 * and checks what each Init or lookup derives: status texts, the rank 1 score, quests by id,
 * success and error from JSON, and the posting callback.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using Xunit;

public class PluginResultTests
{
    [Fact]
    public void StatusTextIsTheListedTextElseTheCodesName()
    {
        Game.New();

        foreach (GP_ResultsStatusCodes code in Enum.GetValues(typeof(GP_ResultsStatusCodes)))
        {
            // Every defined code gives its enum name.
            Assert.Equal(code.ToString(), GPResultManager.GetStatus(code));
        }
        // An undefined value gives its number, as Enum.ToString does.
        Assert.Equal("999", GPResultManager.GetStatus((GP_ResultsStatusCodes)999));
    }

    [Fact]
    public void LeaderboardResultFindsTheRankOneScoreOrNone()
    {
        Game.New();
        GP_Score first = Score(1);
        List<GP_Score> scores = new List<GP_Score> { Score(2), first, Score(3) };
        GP_LeaderboardResult result = new GP_LeaderboardResult();
        GP_LeaderboardResult empty = new GP_LeaderboardResult();

        // maxScore is the score with rank 1 wherever it sits in the list. With no rank 1 it stays
        // null.
        result.Init("leaderboard_combi", GK_TimeSpan.ALL_TIME, scores);
        empty.Init("leaderboard_truck", GK_TimeSpan.ALL_TIME, new List<GP_Score> { Score(2) });

        Assert.Same(first, result.maxScore);
        // The given list instance is kept, not copied.
        Assert.Same(scores, result.scores);
        Assert.Equal("leaderboard_combi", result.leaderboardId);
        Assert.Null(empty.maxScore);
    }

    [Fact]
    public void QuestsResultKeysQuestsByIdAndRefusesARepeatedId()
    {
        Game.New();
        GP_QuestsResult result = new GP_QuestsResult();

        result.Init(new List<GP_Quest> { Quest("a"), Quest("b") }, 7);

        Assert.Equal(2, result.quests.Count);
        Assert.Contains(result.quests, q => q.Id == "b");
        Assert.Equal(7, result.status);
        Assert.Null(new GP_QuestsResult().quest);
        // A repeated quest id makes Init throw ArgumentException.
        Assert.Throws<ArgumentException>(() => new GP_QuestsResult().Init(new List<GP_Quest> { Quest("a"), Quest("a") }, 0));
    }

    [Fact]
    public void GameCenterLeaderboardReadsScoresOrOnlyTheError()
    {
        Game.New();
        ISN_LeaderboardResult scores = new ISN_LeaderboardResult();
        ISN_LeaderboardResult failed = new ISN_LeaderboardResult();
        // Progress is 0 before Init and 100 after, whether the result succeeded or failed.
        Assert.Equal(0, scores.Progress);

        scores.Init(new JSONObject("{\"1\":{\"score\":\"120\"},\"2\":{\"score\":\"80\"}}"));
        // An error key marks the result failed and leaves its scores empty even when score entries
        // are present.
        failed.Init(new JSONObject("{\"error\":\"not signed in\",\"1\":{\"score\":\"120\"}}"));

        Assert.True(scores.isSucceeded);
        Assert.Null(scores.Error);
        Assert.Equal(100, scores.Progress);
        Assert.Equal(2, scores.Leaderboard.scores.Count);
        Assert.Empty(failed.Leaderboard.scores);
        Assert.False(failed.isSucceeded);
        Assert.Equal("not signed in", failed.Error);
        Assert.Equal(100, failed.Progress);
    }

    [Fact]
    public void PostingFinishedHandsSuccessOrTheErrorToTheCallback()
    {
        Game.New();
        // The static callback is saved and put back in finally.
        Action<int, ISN_Result> old = ISN_CallBackManager.ActionPostingFinished;
        List<string> posted = new List<string>();
        ISN_CallBackManager.ActionPostingFinished = (provider, result) => posted.Add(provider + " " + result.IsSucceeded + " " + result.Error);
        try
        {
            // The message has the form provider|flag|error. "3|1" succeeds, and its missing error
            // adds nothing to the line.
            ISN_SoomlaProfile.ActionResponses.PostingFinished("3|1");
            ISN_SoomlaProfile.ActionResponses.PostingFinished("2|0|Denied by user");
        }
        finally
        {
            ISN_CallBackManager.ActionPostingFinished = old;
        }

        Assert.Equal(new[] { "3 True ", "2 False Denied by user" }, posted.ToArray());
    }

    private static GP_Score Score(int prank)
    {
        GP_Score score = new GP_Score();
        score.rank = prank;
        return score;
    }

    private static GP_Quest Quest(string pid)
    {
        GP_Quest quest = new GP_Quest();
        quest.Id = pid;
        return quest;
    }
}
