/*
 * Contract for submitting a score to a named leaderboard.
 */
namespace Talvovik.Leaderboard
{
	public interface ILeaderBoardPublisher
	{
		void ReportScore(string board, long score);
	}
}
