using System.Linq;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Общие проверки сущностей IES.
	/// </summary>
	public static partial class Utils
	{
		/// <summary>
		/// Есть ли ошибки у записей акта законченного случая.
		/// </summary>
		public static bool HavingActItemError(SCHET_SLUCH_ACCOMPLISHED sluch)
		{
			return sluch.SchetActItems.OfType<SCHET_ACT_ITEM>().Any(item => item.ActItemErrors.Count > 0);
		}

		/// <summary>
		/// Контрольное число СНИЛС (XXX-XXX-XXX YY): the digits weighted 9..1 and summed; below 100 the
		/// sum itself, 100 and 101 give 00, above that the remainder of dividing by 101 (100 again
		/// gives 00). Numbers up to 001-001-998 are not checked.
		/// </summary>
		public static bool ValidateSNILS(int part1, int part2, int part3, int checksum)
		{
			int number = part1 * 1000000 + part2 * 1000 + part3;
			if (number <= 1001998)
			{
				return true;
			}
			int sum = 0;
			for (int weight = 1; weight <= 9; weight++, number /= 10)
			{
				sum += number % 10 * weight;
			}
			int control = sum < 100 ? sum : sum % 101 % 100;
			return control == checksum;
		}
	}
}
