/*
 * Implements IMockInitializer with an empty InitializeMock, so no city mocks are set up.
 */
using FennoRo.Models;
using FennoRo.RPC;

public class CityMockInitializer : IMockInitializer
{
	public void InitializeMock()
	{
	}
}
