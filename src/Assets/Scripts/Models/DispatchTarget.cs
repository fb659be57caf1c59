/*
 * Three dispatch directions between player, enemy and leader, numbered zero to two.
 */
namespace FennoRo.Models
{
	public enum DispatchTarget
	{
		PlayerToEnemy = 0,
		EnemyToPlayer = 1,
		EnemyToLeader = 2,
	}
}
