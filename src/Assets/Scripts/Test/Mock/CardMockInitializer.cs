/*
 * Implements IMockInitializer with an empty InitializeMock, so no card mocks are set up.
 */
using FennoRo.Models;
using FennoRo.RPC;

public class CardMockInitializer : IMockInitializer
{
	public void InitializeMock()
	{
	}
}
