/*
 * Contract for reporting a badge entity's progress value.
 */
using Talvovik.EntitySystem;

namespace Talvovik.Achievement
{
	public interface IAchievementPublisher
	{
		void ReportProgress(IEntity badge, double progress);
	}
}
