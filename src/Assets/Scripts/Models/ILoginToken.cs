/*
 * Reads and writes a login token string; WorldSelectionController reads one through
 * AndroidLoginTokenReader.
 */
namespace FennoRo.Models
{
	public interface ILoginToken
	{
		string Read();
		void Write(string loginToken);
	}
}
