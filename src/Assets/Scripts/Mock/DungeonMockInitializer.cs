/*
 * Implements IMockInitializer with an empty InitializeMock, so no dungeon mocks are set up.
 */
using FennoRo.Models;
using FennoRo.RPC;

public class DungeonMockInitializer : IMockInitializer
{
public void InitializeMock()
{
}
}
