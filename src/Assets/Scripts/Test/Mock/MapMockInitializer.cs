/*
 * Implements IMockInitializer with an empty InitializeMock, so no map mocks are set up.
 */
using FennoRo.Models;
using FennoRo.RPC;

public class MapMockInitializer : IMockInitializer
{
	public void InitializeMock()
	{
	}
}
