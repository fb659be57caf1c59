/*
 * Single entry point for setting up mock data.
 */
namespace FennoRo.Models
{
	public interface IMockInitializer
	{
		void InitializeMock();
	}
}
