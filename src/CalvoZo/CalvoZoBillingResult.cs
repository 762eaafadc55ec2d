/*
 * Parses a flat billing result string into a result code, operator, billing index, code,
 * description and returning object. Each comma-separated pair is split at its colon, and both
 * halves are stripped of braces, commas, spaces and quotes by TrimJsonRawValue. Only the six known
 * keys are stored, and unknown keys are skipped.
 */
namespace CalvoZo
{
	public struct CalvoZoBillingResult
	{
		public static readonly int BILLING_RESULT_NONE = 0;
		public static readonly int BILLING_RESULT_SUCCESS = 1;
		public static readonly int BILLING_RESULT_FAILED = 2;
		public static readonly int BILLING_RESULT_CANCELLED = 3;

		public int ResultCode;
		public int Operator;
		public string BillingIndex;
		public string Code;
		public string Desc;
		public object ReturningObject;

		public CalvoZoBillingResult(string json)
		{
			// Integer fields start at -1, so a key that is absent stays -1. A key that is present
			// but does not parse becomes 0, because int.TryParse writes 0 on failure, and 0 equals
			// BILLING_RESULT_NONE.
			int resultCode = -1;
			int operatorCode = -1;
			string billingIndex = null;
			string code = null;
			string desc = null;
			object returningObject = null;

			// Splitting on every comma and colon means a value that itself holds a comma or colon
			// is cut apart.
			string[] pairs = json.Split(new char[]{ ',' });
			foreach (string pair in pairs)
			{
				string[] keyValue = pair.Split(new char[]{ ':' });
				string key = TrimJsonRawValue(keyValue[0]);
				string value = TrimJsonRawValue(keyValue[1]);

				switch (key)
				{
				case "resultCode":
					int.TryParse(value, out resultCode);
					break;
				case "billingIndex":
					billingIndex = value;
					break;
				case "returningObject":
					returningObject = value;
					break;
				case "operator":
					int.TryParse(value, out operatorCode);
					break;
				case "code":
					code = value;
					break;
				case "desc":
					desc = value;
					break;
				}
			}

			ResultCode = resultCode;
			Operator = operatorCode;
			BillingIndex = billingIndex;
			Code = code;
			Desc = desc;
			ReturningObject = returningObject;
		}

		public static string TrimJsonRawValue(string value)
		{
			// Outer braces, commas and spaces go first and quotes second. For example,
			// {"resultCode" becomes "resultCode" and then resultCode.
			char[] trimChars = new char[]{ ',', '{', '}', ' ' };
			value = value.Trim(trimChars);
			value = value.Trim(new char[]{ '"' });
			return value;
		}

		public override string ToString()
		{
			return string.Format("(ResultCode: {0}, Operator: {1}, BillingIndex: {2}, Code: {3}, Desc: {4}, ReturningObject: {5})",
				new object[]{ ResultCode, Operator, BillingIndex, Code, Desc, ReturningObject });
		}
	}
}
