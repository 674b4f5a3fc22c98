/*
 * Reads named options from a command-line argument array into a table of typed parameter objects
 * keyed by name. Callers register each parameter with AddParameter, then call Parse, which walks
 * the arguments, hands each value to the matching parameter's SetValue and reports bad input with
 * ParserException. The typed subclasses hide the base Value with their own converted Value, so
 * what a reader gets depends on the static type used. The console subclass adds a help parameter,
 * turns parser errors into a printed message and an exit code, and can prompt for mandatory values
 * still missing after Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NavObjectSplitterConsole
{
    #region ParserException

    [Serializable()]
    public class ParserException : System.Exception
    {
        public ParserException() : base() {}
        public ParserException(string message) : base(message) { }
        /// <summary>
        /// Builds the message from the Resource.ParameterError format, with the parameter name and
        /// the detail text as its two arguments.
        /// </summary>
        public ParserException(string parameter, string message): base(string.Format(Resource.ParameterError, parameter, message)) { }
        public ParserException(string message, System.Exception inner) : base(message, inner) { }


        // A constructor is needed for serialization when an
        // exception propagates from a remoting server to the client. 
        protected ParserException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    #endregion

    #region Parameter classes

    public class CLParserParameter
    {
        public string Name { get; private set; }
        /// <summary>
        /// The public setter lets a caller preset a default without marking the parameter as given,
        /// so Specified stays false and the mandatory check and prompting still treat it as
        /// missing.
        /// </summary>
        public string Value { get; set; }
        public string HelpMessage { get; private set; }

        public bool Specified { get; private set; }
        public bool Mandatory { get; private set; }
        public bool AllowParameterRequest { get; private set; }

        public CLParserParameter(string name, bool mandatory, string helpMessage)
        {
            Name = name;
            Mandatory = mandatory;
            HelpMessage = helpMessage;
            AllowParameterRequest = true;
        }

        public CLParserParameter(string name, bool mandatory, string helpMessage, bool allowParameterRequest) : this(name, mandatory, helpMessage)
        {
            AllowParameterRequest = allowParameterRequest;
        }

        /// <summary>
        /// Sets Specified to true whatever the text, including an empty string when a name has no
        /// value after it; Parse uses Specified to reject a name that appears twice.
        /// </summary>
        public virtual void SetValue(string value)
        {
            Value = value;
            Specified = true;
        }
    }

    public class CLParserInteger : CLParserParameter
    {
        /// <summary>
        /// Hides the base string Value; reading through a CLParserParameter reference still yields
        /// the raw text, and before any SetValue this one is 0.
        /// </summary>
        public new int Value { get; private set; }

        private int minValue = Int32.MinValue;
        private int maxValue = Int32.MaxValue;

        public CLParserInteger(string name, bool required, string helpMessage) : base(name, required, helpMessage) { }
        public CLParserInteger(string name, bool required, string helpMessage, bool allowParameterRequest) : base(name, required, helpMessage, allowParameterRequest) { }

        public CLParserInteger(string name, bool required, string helpMessage, int minValue, int maxValue) : this(name, required, helpMessage, minValue, maxValue, true) { }

        public CLParserInteger(string name, bool required, string helpMessage, int minValue, int maxValue, bool allowParameterRequest) : base(name, required, helpMessage, allowParameterRequest)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        public override void SetValue(string value)
        {
            // The base call runs first, so Specified is already true and the raw text is stored
            // even when the checks below reject it. Example with range 1 to 10: "12" parses but
            // fails the range check, and an empty value fails TryParse.
            base.SetValue(value);
            int i = 0;
            if (!Int32.TryParse(value, out i)) throw new ParserException(Name, string.Format(Resource.ParameterNotIntegerError, Name, value));
            if (i < minValue || i > maxValue ) throw new ParserException(Name, string.Format(Resource.ParameterMinMaxValueError, Name, minValue, maxValue));

            Value = i;
        }

        public static implicit operator int(CLParserInteger s)
        {
            return s.Value;
        }
    }

    public class CLParserOption : CLParserParameter
    {
        private string[] allowedValues;

        public new string Value { get; private set; }

        public CLParserOption(string name, bool required, string helpMessage) : base(name, required, helpMessage) { }
        public CLParserOption(string name, bool required, string helpMessage, bool allowParameterRequest) : base(name, required, helpMessage, allowParameterRequest) { }
        public CLParserOption(string name, bool required, string helpMessage, string[] allowedValues) : this(name, required, helpMessage, allowedValues, true) { }
        public CLParserOption(string name, bool required, string helpMessage, string[] allowedValues, bool allowParameterRequest) : base(name, required, helpMessage, allowParameterRequest)
        {
            this.allowedValues = allowedValues;
        }

        /// <summary>
        /// The value is checked before the base is called, so a rejected value leaves Specified
        /// false. The accepted value keeps the casing the user typed. Without a list of allowed
        /// values any value is accepted.
        /// </summary>
        public override void SetValue(string newValue)
        {
            // Both sides are lowercased with the current culture's rules; an empty value from a
            // bare name passes only if the list holds an empty string.
            bool isAllowed = allowedValues == null;
            foreach ( string val in allowedValues ?? new string[0] )
            {
                if ( newValue.ToLower() == val.ToLower()  )
                {
                    isAllowed = true;
                    break;
                }
            }
            if ( !isAllowed ) throw new ParserException(Name, string.Format(Resource.ParameterValueNotAllowedError, Name, newValue));

            base.SetValue(newValue);
            Value = newValue;
        }

        public static implicit operator string(CLParserOption s)
        {
            return s.Value;
        }
    }

    public class CLParserString : CLParserParameter
    {
        public CLParserString(string name, bool required, string helpMessage) : base(name, required, helpMessage) { }
        public CLParserString(string name, bool required, string helpMessage, bool allowParameterRequest) : base(name, required, helpMessage, allowParameterRequest) { }

        public static implicit operator string(CLParserString parserString)
        {
            return parserString.Value;
        }
    }

    public class CLParserSwitch : CLParserParameter
    {
        /// <summary>
        /// A switch's value is only whether its name appeared; any text taken after the name goes
        /// to the hidden base Value, and that token is then not returned by Parse as a leftover.
        /// </summary>
        public new bool Value { get { return Specified; } }

        public CLParserSwitch(string name, bool required, string helpMessage) : base(name, required, helpMessage) { }
        public CLParserSwitch(string name, bool required, string helpMessage, bool allowParameterRequest) : base(name, required, helpMessage, allowParameterRequest) { }

        public static implicit operator bool(CLParserSwitch parserSwitch)
        {
            return parserSwitch.Specified;
        }
    }
    #endregion

    public class CLParserCommandLine
    {
        #region Class mechanics

        /// <summary>
        /// Keys are stored exactly as each parameter's Name and matched exactly, while Parse
        /// lowercases the argument name first, so only lowercase-named parameters can be reached
        /// from the command line.
        /// </summary>
        protected Dictionary<string, CLParserParameter> parserParameters = new Dictionary<string, CLParserParameter>();

        public CLParserCommandLine() { }

        public CLParserParameter this[string name]
        {
            get
            {
                if (!parserParameters.ContainsKey(name)) throw new ParserException(name, string.Format(Resource.ParameterUnknownError, name));
                return parserParameters[name];
            }
        }

        #endregion

        #region Methods

        public void AddParameter(CLParserParameter newParameter)
        {
            if (parserParameters.ContainsKey(newParameter.Name))
            {
                throw new ParserException(newParameter.Name, string.Format(Resource.ParameterDuplicateError, newParameter.Name));
            }
            parserParameters.Add(newParameter.Name, newParameter);
        }

        public void AddParameter(CLParserParameter[] newParameters)
        {
            // Adds in array order; a duplicate stops the loop with the earlier entries already
            // registered.
            foreach (var newParameter in newParameters)
            {
                AddParameter(newParameter);
            }
        }

        private bool HasParameterPrefix(string possibleParameter)
        {
            if (possibleParameter.StartsWith("-") || possibleParameter.StartsWith("/"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the arguments that were neither names nor values, in their original order. With
        /// allowMissing true the mandatory check is skipped and must be run later, as
        /// RequestMissingParameters does.
        /// </summary>
        public string[] Parse(string[] args, bool allowMissing)
        {
            int i = 0;
            List<string> nonParsedParameters = new List<string>() { };

            while (i < args.Length)
            {
                // A lone "-" or "/" fails the length test and is kept as a leftover. A negative
                // number such as "-5" has the prefix, so it is read as a parameter name.
                if (args[i].Length > 1 && HasParameterPrefix(args[i]))
                {
                    string argument = args[i].Substring(1).ToLower();
                    string argValue = string.Empty;

                    i++;
                    if (i < args.Length)
                    {
                        // The next token becomes the value unless it starts with a prefix: in "-a
                        // -b x" the name a gets an empty value and b gets "x".
                        if (string.IsNullOrEmpty(args[i]) || !HasParameterPrefix(args[i]))
                        {
                            argValue = args[i];
                            i++;
                        }
                    }

                    // Unknown and repeated names throw at once, ending the scan; arguments after
                    // them are not looked at.
                    if (!parserParameters.ContainsKey(argument)) throw new ParserException(argument, string.Format(Resource.ParameterUnknownError, argument));
                    if (parserParameters[argument].Specified) throw new ParserException(argument, string.Format(Resource.ParameterDuplicateError, argument));
                    parserParameters[argument].SetValue(argValue);
                }
                else
                {
                    nonParsedParameters.Add(args[i]);
                    i++;
                }
            }

            if ( !allowMissing ) TestParameters();
            return nonParsedParameters.ToArray();
        }

        public void TestParameters()
        {
            foreach (string key in parserParameters.Keys)
            {
                // Goes by Specified, not by Value, so a preset default does not satisfy a
                // mandatory parameter.
                if (parserParameters[key].Mandatory && !parserParameters[key].Specified) throw new ParserException(key, string.Format(Resource.ParameterMandatoryError, key));
            }
        }

        public string GetHelp()
        {
            // The widest name sets the column: with source and destination (11 characters), each
            // "/name" is padded to 14 so the help texts line up.
            int maxLenght = 0;
            foreach (string key in parserParameters.Keys)
            {
                maxLenght = Math.Max(maxLenght, key.Length);
            }

            string retVal = string.Format("\n{0}:\n\n", Resource.Parameters);
            foreach (var key in parserParameters.Keys)
            {
                retVal = retVal + string.Format("/{0}", parserParameters[key].Name).PadRight(maxLenght + 3) + parserParameters[key].HelpMessage + "\n";
            }

            return retVal;
        }

        #endregion
    }

    public class CLParserConsole : CLParserCommandLine
    {
        public CLParserConsole()
        {
            // Registers help as the first entry, optional and excluded from prompting; its value
            // is ignored and only Specified is read.
            if (!parserParameters.Keys.Contains("help")) AddParameter(new CLParserString("help", false, string.Format(Resource.HelpScreen), false));
        }

        /// <summary>
        /// Hides the base Parse, so only calls through a CLParserConsole reference get this
        /// handling. It returns only when parsing succeeded; otherwise the process exits.
        /// </summary>
        public new string[] Parse(string[] args, bool allowMissing)
        {
            string[] retVal = null;
            string errorMessage = string.Empty;
            try
            {
                retVal = base.Parse(args, allowMissing);
            }
            catch (ParserException e)
            {
                errorMessage = e.Message;
            }
            // Help is checked before the error, but only counts if it was parsed before the
            // failing argument: "-help -bogus" prints help and exits 0, while "-bogus -help" stops
            // at bogus and exits 1.
            if (this["help"].Specified)
            {
                Console.WriteLine(GetHelp());
                Environment.Exit(0);
            }

            if (!String.IsNullOrEmpty(errorMessage))
            {
                Console.WriteLine(errorMessage);
                Console.WriteLine(Resource.HelpUsage);
                Environment.Exit(1);
            }

            return retVal;
        }

        /// <summary>
        /// Prompts only for parameters that are mandatory, not yet given and open to requests, then
        /// runs the mandatory check; any error is printed and the process exits with code 1.
        /// </summary>
        public void RequestMissingParameters()
        {
            string errorMessage = string.Empty;
            try
            {
                foreach (var parserParameter in parserParameters.Keys)
                {
                    if (parserParameters[parserParameter].AllowParameterRequest && !parserParameters[parserParameter].Specified && parserParameters[parserParameter].Mandatory)
                    {
                        Console.Write(string.Format("/{0} - {1}: ", parserParameters[parserParameter].Name, parserParameters[parserParameter].HelpMessage));
                        var s = Console.ReadLine();
                        // An empty line, or null at end of input, leaves the parameter
                        // unspecified, so TestParameters below fails on it. A value rejected by
                        // SetValue ends the loop, and no later parameters are asked.
                        if (!string.IsNullOrEmpty(s))
                        {
                            parserParameters[parserParameter].SetValue(s);
                        }
                    }
                }

                TestParameters();
            }
            catch (ParserException e)
            {
                errorMessage = e.Message;
            }

            if (this["help"].Specified)
            {
                Console.WriteLine(GetHelp());
                Environment.Exit(0);
            }

            if (!String.IsNullOrEmpty(errorMessage))
            {
                Console.WriteLine(errorMessage);
                Console.WriteLine(Resource.HelpUsage);
                Environment.Exit(1);
            }
        }
    }
}
