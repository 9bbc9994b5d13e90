using System.Text;

namespace CalnoVia.VariableFormatter;

/// <summary>
/// Runs a parsed template: appends its text and variables to a builder, after whatever the
/// builder already holds. A group is dropped when a variable inside it emits nothing, and its
/// later items are not run; of a group's alternatives the first that succeeds stands. A variable
/// that fails outside any group loses only its own text, and a failed inner group does not fail
/// the outer one.
/// </summary>
public class Formatter
{
    public Formatter(IPunctuationHandler punctuationHandler)
    {
        PunctuationHandler = punctuationHandler;
    }

    public IPunctuationHandler PunctuationHandler { get; }

    public void Format(IVariableDispatcher dispatcher, List<IEmitter> items, StringBuilder sb)
    {
        Format(dispatcher, items, sb, true);
    }

    public void Format(IVariableDispatcher dispatcher, List<IEmitter> items, StringBuilder sb, bool removeEscapes)
    {
        var context = new FormatterContext(this, dispatcher, sb, removeEscapes);
        var groups = new Stack<GroupState>();

        int i = 0;
        while (i < items.Count)
        {
            switch (items[i])
            {
                case EmitEnd:
                    i = items.Count;
                    break;
                case EmitGroupStart:
                    groups.Push(new GroupState(sb.Length));
                    i++;
                    break;
                case EmitAlternative alternative:
                    GroupState group = groups.Peek();
                    if (group.Failed)
                    {
                        // Try the next alternative from the group's start.
                        sb.Length = group.Start;
                        group.Failed = false;
                        i++;
                    }
                    else
                    {
                        // The alternative before this one stands.
                        groups.Pop();
                        i = alternative.EndIndex + 1;
                    }
                    break;
                case EmitGroupEnd:
                    GroupState ended = groups.Pop();
                    if (ended.Failed)
                        sb.Length = ended.Start;
                    i++;
                    break;
                case EmitSwitchStart switchStart:
                    i = dispatcher.GetSwitchHandler(context, switchStart).GetCaseIndex(context);
                    break;
                case IEmitter item:
                    // Once a group has failed its remaining items do not run: an item such as an
                    // end-of-sentence mark can change the text before the group's start, which
                    // cutting the group back would not undo.
                    if (groups.Any(g => g.Failed))
                    {
                        i++;
                        break;
                    }
                    if (!item.Emit(context) && groups.Count > 0)
                        groups.Peek().Failed = true;
                    i++;
                    break;
            }
        }

        PunctuationHandler?.Adjust(sb, context.StartIndex);
    }

    private sealed class GroupState
    {
        public GroupState(int start)
        {
            Start = start;
        }

        public int Start { get; }

        public bool Failed { get; set; }
    }
}
