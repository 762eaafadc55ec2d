/*
 * Declares three empty classes in one namespace: RewardSystem, Features and Billing.
 */
namespace DradaTor
{
	public class RewardSystem
	{
	}

	public class Features
	{
	}

	public class Billing
	{
	}
}
