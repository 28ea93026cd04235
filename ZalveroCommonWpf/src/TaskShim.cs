/*
 * Wraps Task.FromResult, which gives a task already completed with the given value.
 */
using System.Threading.Tasks;

namespace Zalvero.Common.Wpf
{
	public static class TaskShim
	{
		public static Task<T> FromResult<T>(T value)
		{
			return Task.FromResult(value);
		}
	}
}
