/*
 * Implements IMockInitializer with an empty InitializeMock, so no charge mocks are set up.
 */
using FennoRo.Models;
using FennoRo.RPC;

public class ChargeCPMockInitializer : IMockInitializer
{
	public void InitializeMock()
	{
	}
}
