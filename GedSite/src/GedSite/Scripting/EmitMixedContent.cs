/*
 * Renders text that mixes literal HTML, value references and embedded text scripts into an
 * HtmlBuilder. Both EmitContent overloads parse the text into MixedContent and pass it to
 * ProcessItems. ProcessItems pushes a script context for the whole run and handles each item by
 * its type. The page overload also puts the page file name into the parse context. The result is
 * true when anything other than literal text was emitted.
 */
using GedSite.ScriptLibrary;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Scripting;
using System;

namespace GedSite.Scripting
{
	public sealed class EmitMixedContent
	{
		private readonly PrepareWithTemplate _prepareEqualTextScript;
		private readonly PrepareWithTemplate _prepareTextScript;
		private readonly PropertiesContext _pc;

		public EmitMixedContent(PropertiesContext propertiesContext)
		{
			_pc = propertiesContext;
			// Script text is wrapped in one of two template files, one for text scripts and one
			// for equal text scripts.
			_prepareTextScript = new (propertiesContext.FolderSet, @"Templates\script-text-template.cs");
			_prepareEqualTextScript = new PrepareWithTemplate(propertiesContext.FolderSet, @"Templates\script-equal-text-template.cs");
		}

		public bool EmitContent(Page page, HtmlBuilder html, string text)
		{
			MixedContent items = new (text, $"text script on '{page.FileName}'");
			return ProcessItems(items, page, html);
		}

		public bool EmitContent(HtmlBuilder html, string text, string context)
		{
			MixedContent items = new (text, context);
			return ProcessItems(items, null, html);
		}

		private bool ProcessItems(MixedContent items, Page page, HtmlBuilder html)
		{
			bool rendered = false;
			try
			{
				ScriptSite site = new (_pc, html.IsXHtml, page?.OutputContext);
				// The context is pushed before any item runs, so scripts see this site, page and
				// builder. The finally block pops it even when an item throws.
				ScriptManager.Context.Push(new ScriptContext(site, page, html));
				foreach (IMixedContentItem item in items)
				{
					switch (item.ItemType)
					{
						case MixedContentItemType.Literal:
							// Literals are copied straight into the builder's StringBuilder and do
							// not set rendered.
							item.AppendToStringBuilder(html.StringBuilder);
							break;
						case MixedContentItemType.Value:
							string value = site.GetValue(item.ToString());
							html.Append(value);
							rendered = true;
							break;
						case MixedContentItemType.TextScript:
							RenderScriptItem(item, _prepareTextScript);
							rendered = true;
							break;
						case MixedContentItemType.EqualTextScript:
							RenderScriptItem(item, _prepareEqualTextScript);
							rendered = true;
							break;
						default:
							// Any item type other than the four handled here aborts the render,
							// and the context is still popped.
							throw new NotImplementedException($"Unrecognized MixedContentItemType '{item.ItemType}'");
					}
				}
			}
			finally
			{
				ScriptManager.Context.Pop();
			}
			return rendered;
		}

		private void RenderScriptItem(IMixedContentItem item, PrepareWithTemplate preparer)
		{
			IScriptText script = ScriptManager.GetTextScript(item.ToString(), preparer, item.Name);
			ScriptManager.ApplyContext(script);
			try
			{
				script.EmitHtml();
			}
			catch (Exception ex)
			{
				// Wraps any script failure in a message built from the localized
				// "ui.error-in-script" format, with the script text and the original message, and
				// keeps the original as the inner exception.
				throw new Exception(string.Format(_pc.GetName("ui.error-in-script"), item.ToString(), ex.Message), ex);
			}
		}
	}
}
