/*
 * Converts values of T to strings and parses them back.
 */
namespace FennoRo.Models.Tasks
{
	public interface IToStringSerializer<T>
	{
		string ToString(T value);
		T Parse(string serialized);
	}
}
