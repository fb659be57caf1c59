/*
 * Reads and writes a stored email string through a Read and Write pair.
 */
namespace FennoRo.Models
{
	public interface Email
	{
		string Read();
		void Write(string email);
	}
}
