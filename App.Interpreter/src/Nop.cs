/*
 * Overrides only GetName, so execution uses the Execute that InstructionHandler provides.
 */
namespace App.Interpreter
{
	public class Nop : InstructionHandler
	{
		public override string GetName()
		{
			return this.GetType().Name;
		}
	}
}
