/*
 * Holds plain data records for union results: a status's value before and after the union, and a
 * skill's gained experience with its level before and after. UnionViewModel has no members.
 */
namespace FennoRo.ViewModels
{
	public class UnionViewModel
	{

	}

	// 合成後のステータス情報
	public class StatusAfterUnionDetail
	{
		// ステータス名
		public string Name;

		// 合成前のステータス
		public double BeforeUnion;

		// 合成後のステータス
		public double AfterUnion;

		public StatusAfterUnionDetail(string statusName, double beforeVal, double afterVal)
		{
			this.Name = statusName;
			this.BeforeUnion = beforeVal;
			this.AfterUnion = afterVal;
		}
	}

	// 合成後のスキル情報
	public class SkillAfterUnionDetail
	{
		public string Name;

		public int SkillNo;

		public int GainedEXP;

		/// <summary>
		/// Level before the union; CurrentLevel holds the level after it.
		/// </summary>
		public int PreviousLevel;

		public int CurrentLevel;

		public SkillAfterUnionDetail(string skillName, int skillNo, int gainedExp, int previousLv, int currentLv)
		{
			this.Name = skillName;
			this.SkillNo = skillNo;
			this.GainedEXP = gainedExp;
			this.PreviousLevel = previousLv;
			this.CurrentLevel = currentLv;
		}
	}
}
