/*
 * Implements IMockInitializer with an empty InitializeMock, so no duel mocks are set up.
 */
using FennoRo.Models;
using FennoRo.RPC;

public class DuelMockInitializer : IMockInitializer
{
	public void InitializeMock()
	{
	}
}
