using System.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	/// <summary>
	/// Gives expressions the value of a variable: what the dispatcher's handler for it emits.
	/// </summary>
	internal sealed class Adapter : IAdapter
	{
		/// <summary>
		/// The parser passes itself as the resolver; variables are read through the context's
		/// dispatcher instead.
		/// </summary>
		public Adapter(IIdentifierResolver resolver)
		{
		}

		public string GetVariableText(FormatterContext context, string variableText)
		{
			var sb = new StringBuilder();
			var scratch = new FormatterContext(context.Formatter, context.VariableDispatcher, sb, context.RemoveEscapes);
			IVariableHandler handler = context.VariableDispatcher.GetItemHandler(scratch, variableText);
			handler.Emit(scratch, variableText);
			return sb.ToString();
		}
	}
}
