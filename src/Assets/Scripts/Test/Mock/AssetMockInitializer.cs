/*
 * Implements IMockInitializer with an empty InitializeMock, so no asset mocks are set up.
 */
using FennoRo.Models;
using FennoRo.RPC;


public class AssetMockInitializer : IMockInitializer
{
	public void InitializeMock()
	{
	}
}
