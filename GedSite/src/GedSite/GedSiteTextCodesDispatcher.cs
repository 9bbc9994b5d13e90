/*
 * Maps bracketed text codes such as PERSON or CITE to handler types and creates a handler for each
 * code the formatter meets. GetItemHandler splits the parameter string into code and parameters,
 * looks the code up and returns the Handler of a new instance of the registered type. For an
 * unknown code it returns itself, and its Emit writes the parameters back in brackets unchanged.
 */
using System;
using System.Collections.Generic;
using GedSite.ScriptLibrary;
using GedSite.Variables;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace GedSite
{
    internal sealed class GedSiteTextCodesDispatcher
        :
            IVariableDispatcher,
            IVariableHandler
    {
        /// <summary>
        /// Ignores case, so "person" and "PERSON" find the same handler.
        /// </summary>
        readonly Dictionary<string, Type> _handlers;
        private readonly VariableContext _variableContext;
        private bool includePrefix;

        public GedSiteTextCodesDispatcher(VariableContext variableContext)
        {
            _handlers = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

            _variableContext = variableContext;

            // CIT, CITE and FOOTNOTE all map to the same handler type.
            RegisterHandler("ALINK", typeof(AnchorLinkHandler));
            RegisterHandler("ANCHOR", typeof(AnchorHandler));
            RegisterHandler("CIT", typeof(CitationHandler));
            RegisterHandler("CITE", typeof(CitationHandler));
            RegisterHandler("FOOTNOTE", typeof(CitationHandler));
            RegisterHandler("INCLUDE", typeof(IncludeFileHandler));
            RegisterHandler("LCIT", typeof(LinkedCitationHandler));
            RegisterHandler("PERSONID", typeof(PersonIdTextCodeHandler));
            RegisterHandler("PERSON", typeof(PersonLinkHandler));
            RegisterHandler("PERSON-IMAGE", typeof(PersonImageVariableHandler));
            RegisterHandler("SOURCE", typeof(SourceLinkHandler));
            RegisterHandler("TRANSFORM", typeof(TransformHandler));
            RegisterHandler("VARIABLE", typeof(VariableTextCodeHandler));
        }

        public IVariableHandler Handler => this;

        public bool IncludePrefix
        {
            get => includePrefix;
            set => includePrefix = value;
        }

        public bool UsePartHandler
        {
            get => false;
            set => throw new NotImplementedException();
        }

        public object AppContext => _variableContext;

        public void SetAppContext(Object obj)
        {

        }

        public int HandlerCount => _handlers.Count;

        /// <summary>
        /// The handler type of each text code.
        /// </summary>
        internal IReadOnlyDictionary<string, Type> Handlers => _handlers;

        public ITextHandler TextHandler { get; }

        /// <summary>
        /// Removing first makes registering an existing code replace its type instead of throwing
        /// on the duplicate key.
        /// </summary>
        public void RegisterHandler(string code, Type handlerType)
        {
            _handlers.Remove(code);
            _handlers.Add(code, handlerType);
        }
        
        public IVariableHandler GetItemHandler(FormatterContext context, string parameters)
        {
            var cp = new CodeAndParameters(parameters);

            if (_handlers.TryGetValue(cp.Code, out var type))
            {
                // CurrentCode is set before the handler is built, so the new handler sees which
                // code created it.
                context.CurrentCode = cp.Code;

                // Each registered type needs a public constructor taking the context and the
                // parameter string and must implement IVariableHandler, or the creation or the
                // cast throws.
                return ((IVariableHandler)Activator
                    .CreateInstance(type, context, cp.Parameters))
                    .Handler;

            } ;

            return this;
        }

        /// <summary>
        /// Used for unknown codes: parameters "XYZ:1" append "[XYZ:1]" as is, and the call reports
        /// success.
        /// </summary>
        public bool Emit(FormatterContext context, string parameters)
        {
            var sb = context.StringBuilder;

            sb.Append('[');
            sb.Append(parameters);
            sb.Append(']');

            return true;
        }

        public INamedParts GetParts(string group)
        {
            return null;
        }

        public void SetParts(string group, INamedParts parts)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Switches are not handled here; any request for a switch handler throws.
        /// </summary>
        public ISwitchHandler GetSwitchHandler(
                FormatterContext context,
                EmitSwitchStart emitter)
        {
            throw new InvalidOperationException();
        }

    }
}
