/*
 * Built-in graph nodes: boolean operators, two small expression languages, a text template, and
 * utility and event actions. Most classes only override Invoke on a generic base node.
 * MathExpression, LogicExpression and Text build their own ports in RegisterPorts instead. Each
 * parses its stored text once, adds one value input per name found in it, and registers an output.
 * That output's getter copies the current input values into a dictionary and computes the result
 * from it on every read, without parsing the text again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FlowCanvas;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using Object = UnityEngine.Object;

namespace FlowCanvas.Nodes
{
    //_________________________________________________________________________________
    //_________________________________________BOOLEAN________________________________

    [Name("!=")]
    [Category("Functions/Math Operators/Boolean")]
    public class BooleanNotEqual : PureFunctionNode<bool, bool, bool>
    {
        public override bool Invoke(bool a, bool b) { return a != b; }
    }

    [Category("Functions/Math Operators/Boolean")]
    public class AND : PureFunctionNode<bool, bool, bool>
    {
        public override bool Invoke(bool a, bool b) { return a && b; }
    }

    [Category("Functions/Math Operators/Boolean")]
    public class OR : PureFunctionNode<bool, bool, bool>
    {
        public override bool Invoke(bool a, bool b) { return a || b; }
    }

    [Category("Functions/Math Operators/Boolean")]
    public class NOT : PureFunctionNode<bool, bool>
    {
        public override bool Invoke(bool value) { return !value; }
    }

    [Category("Functions/Math Operators/Boolean")]
    public class XOR : PureFunctionNode<bool, bool, bool>
    {
        /// <summary>
        /// (a || b) &amp;&amp; (a != b) reduces to a != b: it is true when exactly one input is
        /// true. For example, true,false gives true and true,true gives false.
        /// </summary>
        public override bool Invoke(bool a, bool b) { return (a || b) && (a != b); }
    }



    //_____________________________________MATH_EXPRESSION_____________________________
    [Category("Functions/Math Operators/")]
    public class MathExpression : FlowNode, IExpression
    {
        [SerializeField]
        private string _expression = string.Empty;
        private List<object> inputs;
        /// <summary>
        /// Variable names in order of first appearance, without duplicates, filled by the parser in
        /// RegisterPorts. The output getter walks this list to copy inputs into values.
        /// </summary>
        private List<string> variables;

        /// <summary>
        /// Both dictionaries are keyed by the same variable names and are rebuilt on each
        /// RegisterPorts.
        /// </summary>
        private Dictionary<string, ValueInput<double>> valueInputs = new Dictionary<string, ValueInput<double>>();
        private Dictionary<string, double> values = new Dictionary<string, double>();

        public string expression
        {
            get { return _expression; }
            // Whitespace and other symbols are dropped, so "a + 2" is stored as "a+2". The parser
            // depends on this, because it reads any token that does not start with a digit or an
            // operator as a variable name.
            set
            {
                //only letters, digits and the characters -+/*().% are kept
                var chars = value.ToCharArray();
                chars = Array.FindAll(chars, c => (char.IsLetterOrDigit(c) || c == '-' || c == '+' || c == '/' || c == '*' || c == ')' || c == '(' || c == '.' || c == '%'));

                _expression = new string(chars);
            }
        }

        /// <summary>
        /// The parse tree is built once per port registration. Its constructor fills variables as a
        /// side effect, so the ports can only be created after it. Clearing values and valueInputs
        /// first keeps a second registration from hitting duplicate keys in Dictionary.Add.
        /// </summary>
        protected override void RegisterPorts()
        {
            variables = new List<string>();
            var math = new DoubleExpression(_expression, variables);
            values.Clear();
            valueInputs.Clear();
            foreach (var variableName in variables)
            {
                valueInputs.Add(variableName, AddValueInput<double>(variableName));
                values.Add(variableName, 0);
            }

            // Runs on each read of Value: every input is copied into values, then the tree held in
            // math is evaluated.
            AddValueOutput<double>("Value", () =>
            {
                for (int i = 0; i < variables.Count; i++)
                {
                    values[variables[i]] = valueInputs[variables[i]].value;
                }
                return math.Evaluate(values);
            });
        }

        public override string name { get { return !string.IsNullOrEmpty(expression) ? expression : "Math"; } }

        /// <summary>
        /// One level of a parsed expression. vals holds operands: double literals, variable names
        /// as strings, or nested DoubleExpression values for parentheses and negation. ops holds
        /// the operators between them, so a complete level has one more operand than operators.
        /// Operators apply strictly left to right with no precedence. For example, 2+3*4 gives vals
        /// [2,3,4] and ops [+,*] and evaluates as (2+3)*4 = 20.
        /// </summary>
        struct DoubleExpression
        {
            List<char> ops;
            List<object> vals;

            /// <summary>
            /// Reads the text once, turning each token into an operand or an operator. Names are
            /// appended to inputs without duplicates. The same list is passed to nested groups, so
            /// names from every level end up in it.
            /// </summary>
            public DoubleExpression(string expression, List<string> inputs)
            {
                ops = new List<char>();
                vals = new List<object>();
                bool negateNext = false;
                for (int i = 0; i < expression.Length; i++)
                {
                    var c = expression[i];

                    if (c.Equals('('))
                    {
                        // Counts nesting so the group ends at its matching ')'. In (a*(b+1))+2 the
                        // depth goes 1,2,1,0, so the group text is a*(b+1).
                        int openPars = 1;
                        int closePars = i + 1;

                        int start = i + 1;
                        for (int j = start; j < expression.Length; j++)
                        {
                            var e = expression[j];
                            if (e.Equals('('))
                                openPars += 1;
                            if (e.Equals(')'))
                                openPars -= 1;

                            if (openPars == 0)
                            {
                                closePars = j;
                                break;
                            }
                        }
                        vals.Add(new DoubleExpression(expression.Substring(start, closePars - start), inputs));
                        // Setting i to the closing parenthesis makes the loop's i++ continue just
                        // after it.
                        i = closePars;
                    }
                    else if (c.Equals('-') && vals.Count == ops.Count)
                    {
                        // A minus with no operand before it (at the start or after another
                        // operator) is a sign: it negates the operand that follows.
                        negateNext = !negateNext;
                    }
                    else if (c.Equals('+') || c.Equals('-') || c.Equals('*') || c.Equals('/') || c.Equals('%'))
                    {
                        // A binary operator, paired at evaluation with the operand that follows
                        // it.
                        ops.Add(c);
                    }
                    else if (c.Equals(')'))
                    {
                        // Matched parentheses are consumed by the group branch, so any ')' that
                        // reaches here is skipped.
                        continue;
                    }
                    else
                    {
                        // A token that does not start with a digit is a variable name, such as
                        // speed or x1. It runs until the next operator or parenthesis.
                        if (!char.IsNumber(c))
                        {
                            int start = i;
                            int end = expression.Length;

                            for (int j = start; j < expression.Length; j++)
                            {
                                var e = expression[j];
                                if (e.Equals('+') || e.Equals('-') || e.Equals('*') || e.Equals('/') || e.Equals('(') || e.Equals(')') || e.Equals('%'))
                                {
                                    end = j;
                                    break;
                                }
                            }
                            var variableName = expression.Substring(start, end - start);
                            // Each name gets one input port, so a name used twice, as in x*x, is
                            // listed once.
                            if (!inputs.Contains(variableName))
                            {
                                inputs.Add(variableName);
                            }

                            vals.Add(variableName);
                            // The index is set to end - 1 so that the loop's i++ lands on the
                            // operator that ended the token.
                            i = end - 1;
                        }
                        else
                        {
                            // A number runs to the next operator or parenthesis. Letters after a
                            // leading digit stay in the token, so 2x reaches double.Parse as a
                            // whole and throws a FormatException.
                            int start = i;
                            int end = expression.Length;
                            for (int j = start; j < expression.Length; j++)
                            {
                                var e = expression[j];
                                if (e.Equals('+') || e.Equals('-') || e.Equals('*') || e.Equals('/') || e.Equals('(') || e.Equals(')') || e.Equals('%'))
                                {
                                    end = j;
                                    break;
                                }
                            }

                            // Uses the invariant culture. A leading '-' is handled above as a sign.
                            vals.Add(double.Parse(expression.Substring(start, end - start), CultureInfo.InvariantCulture));

                            i = end - 1;
                        }
                    }

                    // Once the operand after a sign is in place, it is wrapped as 0 - operand.
                    // Example: in 2*-3 the '-' arrives with vals [2] and ops [*], so it is a sign;
                    // 3 is added, then replaced by (0-3), giving 2*(0-3) = -6. Each sign toggles
                    // negateNext, so two signs in a row cancel. A group after a sign, as in
                    // -(a+b), is wrapped the same way.
                    if (negateNext && vals.Count > ops.Count)
                    {
                        vals[vals.Count - 1] = new DoubleExpression(vals[vals.Count - 1]);
                        negateNext = false;
                    }
                }
            }

            /// <summary>
            /// The negation of one operand, worked out as 0 - operand.
            /// </summary>
            DoubleExpression(object negatedOperand)
            {
                ops = new List<char> { '-' };
                vals = new List<object> { 0d, negatedOperand };
            }

            /// <summary>
            /// Starts from the first operand and folds each operator with the next operand, so
            /// ops[k] pairs with vals[k+1]. At least one operand is needed, because vals[0] is read
            /// unconditionally. Division by zero follows double arithmetic and gives infinity or
            /// NaN instead of throwing. % keeps the sign of the left side: -7%3 parses as (0-7)%3
            /// and gives -1.
            /// </summary>
            public double Evaluate(Dictionary<string, double> values)
            {
                int index = 0;
                int opIndex = 0;

                double result = GetValue(vals[index], values);
                index += 1;
                while (opIndex < ops.Count)
                {
                    char c = ops[opIndex];
                    opIndex += 1;
                    if (c.Equals('+'))
                    {
                        // Addition and multiplication are written with the operand first, but both
                        // are commutative, so this is the same as result + operand or result * operand.
                        result = GetValue(vals[index], values) + result;
                    }
                    else if (c.Equals('-'))
                    {
                        // Subtraction and division keep result on the left, so 10-4 gives 6 and
                        // 8/2 gives 4.
                        result -= GetValue(vals[index], values);
                    }
                    else if (c.Equals('*'))
                    {
                        result = GetValue(vals[index], values) * result;
                    }
                    else if (c.Equals('/'))
                    {
                        result /= GetValue(vals[index], values);
                    }
                    else if (c.Equals('%'))
                    {
                        result %= GetValue(vals[index], values);
                    }
                    index += 1;
                }

                return result;
            }

            /// <summary>
            /// Resolves one operand. A nested group is evaluated recursively and a literal is
            /// returned as is. A name is looked up in values, which RegisterPorts fills with every
            /// name the parser found.
            /// </summary>
            double GetValue(object operand, Dictionary<string, double> values)
            {
                if (operand is DoubleExpression)
                    return ((DoubleExpression)operand).Evaluate(values);

                if (operand is double)
                {
                    return (double)operand;
                }

                if (operand is string)
                {

                    return values[(string)operand];
                }

                throw new Exception("Invalid value type in math expression");
            }
        }
    }

    //______________________________________LOGIC_EXPRESSION____________________________
    [Category("Functions/Math Operators/")]
    public class LogicExpression : FlowNode, IExpression
    {
        [SerializeField]
        private string _expression = string.Empty;
        private List<object> inputs;
        /// <summary>
        /// Names in order of first appearance, filled by the parser. The output getter walks this
        /// list to copy inputs into values.
        /// </summary>
        private List<string> variables;

        private Dictionary<string, ValueInput<bool>> valueInputs = new Dictionary<string, ValueInput<bool>>();
        private Dictionary<string, bool> values = new Dictionary<string, bool>();

        public string expression
        {
            get { return _expression; }
            // Digits, spaces and '!' are dropped, so names can only contain letters and there is
            // no negation operator.
            set
            {
                //only letters and the characters &|() are kept
                var chars = value.ToCharArray();
                chars = Array.FindAll(chars,
                    c => (char.IsLetter(c) || c == '|' || c == '&' || c == ')' || c == '(')
                    );

                _expression = new string(chars);
            }
        }

        /// <summary>
        /// Same steps as MathExpression.RegisterPorts: parse first, then add one bool input per
        /// name, each starting at false.
        /// </summary>
        protected override void RegisterPorts()
        {
            variables = new List<string>();
            var logic = new BooleanExpression(_expression, variables);
            values.Clear();
            valueInputs.Clear();
            foreach (var variableName in variables)
            {
                valueInputs.Add(variableName, AddValueInput<bool>(variableName));
                values.Add(variableName, false);
            }

            // On each read, every input is copied into values and then the parsed tree is
            // evaluated.
            AddValueOutput<bool>("Value", () =>
            {
                for (int i = 0; i < variables.Count; i++)
                {
                    values[variables[i]] = valueInputs[variables[i]].value;
                }
                return logic.Evaluate(values);
            });
        }

        public override string name { get { return !string.IsNullOrEmpty(expression) ? expression : "Logic"; } }

        /// <summary>
        /// Same layout as DoubleExpression, with '|' standing for || and '&amp;' for &amp;&amp;.
        /// There is no precedence between them: a||b&amp;&amp;c evaluates as (a||b)&amp;&amp;c, so
        /// a=true, b=false, c=false gives false.
        /// </summary>
        struct BooleanExpression
        {
            List<char> ops;
            List<object> vals;

            public BooleanExpression(string expression, List<string> boolInputs)
            {
                ops = new List<char>();
                vals = new List<object>();
                for (int i = 0; i < expression.Length; i++)
                {
                    var c = expression[i];
                    // The two characters starting at i, or empty at the last position. It is used
                    // to spot the two-character operators.
                    var lookAhead = i < expression.Length - 1 ? expression.Substring(i, 2) : string.Empty;

                    if (c.Equals('('))
                    {
                        int openPars = 1;
                        int closePars = i + 1;

                        int start = i + 1;
                        for (int j = start; j < expression.Length; j++)
                        {
                            var e = expression[j];
                            if (e.Equals('('))
                                openPars += 1;
                            if (e.Equals(')'))
                                openPars -= 1;

                            if (openPars == 0)
                            {
                                closePars = j;
                                break;
                            }
                        }
                        vals.Add(new BooleanExpression(expression.Substring(start, closePars - start), boolInputs));
                        i = closePars;
                    }
                    else if (lookAhead.Equals("||"))
                    {
                        // i moves on by only one, so on the next pass the second '|' is the
                        // current character. It is neither a letter nor a parenthesis, so it falls
                        // through with no effect; a lone '|' or '&' is ignored the same way.
                        ops.Add('|');
                    }
                    else if (lookAhead.Equals("&&"))
                    {
                        ops.Add('&');
                    }
                    else if (c.Equals(')'))
                    {
                        continue;
                    }
                    else
                    {
                        // A name runs until the next || or && or the end of the text. Repeated
                        // names are listed once in boolInputs.
                        if (char.IsLetter(c))
                        {
                            int start = i;
                            int end = expression.Length;
                            string check;

                            //we cant go up to the end since we need to check two symbols
                            for (int j = start; j < expression.Length; j++)
                            {
                                if (j < expression.Length - 1)
                                {
                                    check = expression.Substring(j, 2);

                                    if (check.Equals("||") || check.Equals("&&"))
                                    {
                                        end = j;
                                        break;
                                    }
                                }
                            }
                            var variableName = expression.Substring(start, end - start);
                            if (!boolInputs.Contains(variableName))
                            {
                                boolInputs.Add(variableName);
                            }
                            vals.Add(variableName);

                            // The index is set to end - 1 so that the loop's i++ lands on the
                            // first character of the operator.
                            i = end - 1;
                        }
                    }
                }
            }

            /// <summary>
            /// Folds left to right like DoubleExpression.Evaluate. C# short-circuiting applies: if
            /// result is already true, || skips evaluating its right operand, and if it is false,
            /// &amp;&amp; skips its right operand.
            /// </summary>
            public bool Evaluate(Dictionary<string, bool> values)
            {
                int index = 0;
                int opIndex = 0;

                bool result = GetValue(vals[index], values);
                index += 1;
                while (opIndex < ops.Count)
                {
                    char c = ops[opIndex];
                    opIndex += 1;
                    if (c.Equals('|'))
                    {
                        result = result || GetValue(vals[index], values);
                    }
                    else if (c.Equals('&'))
                    {
                        result = result && GetValue(vals[index], values);
                    }
                    index += 1;
                }

                return result;
            }

            /// <summary>
            /// Resolves one operand: a nested group is evaluated recursively, and a name is looked
            /// up in values.
            /// </summary>
            bool GetValue(object operand, Dictionary<string, bool> values)
            {
                if (operand is BooleanExpression)
                    return ((BooleanExpression)operand).Evaluate(values);

                if (operand is bool)
                {
                    return (bool)operand;
                }

                if (operand is string)
                {
                    return values[(string)operand];
                }

                throw new Exception("Invalid value type in math expression");
            }
        }
    }

    //__________________________________________________________________________________
    //_________________________________________TEXT___________________________________

    [Category("Functions/Utility/")]
    public class Text : FlowNode, IExpression
    {
        [SerializeField]
        private string _expression = string.Empty;

        /// <summary>
        /// Rebuilt on each RegisterPorts and keyed by placeholder name.
        /// </summary>
        Dictionary<string, ValueInput<string>> inputs;
        Dictionary<string, string> values;

        public string expression
        {
            get { return _expression; }
            // The text is stored unchanged; unlike the expression nodes, nothing is filtered out.
            set
            {
                var chars = value.ToCharArray();
                _expression = new string(chars);
            }
        }

        /// <summary>
        /// Finds placeholders written as {name}. For each '{', the inner loop advances i up to the
        /// closing '}', so scanning resumes after it. With no closing brace, end stays at start and
        /// the text is ignored. {} is ignored too, because its name would be empty.
        /// </summary>
        protected override void RegisterPorts()
        {
            values = new Dictionary<string, string>();
            inputs = new Dictionary<string, ValueInput<string>>();
            var variables = new List<string>(5);

            for (int i = 0; i < expression.Length; i++)
            {
                var c = expression[i];
                if (c == '{')
                {
                    int start = i + 1;
                    int end = start;
                    for (int j = start; j < expression.Length; j++)
                    {
                        i = j;
                        var e = expression[j];
                        if (e == '}')
                        {
                            end = j;
                            break;
                        }
                    }
                    if (end - start > 0)
                    {
                        var variable = expression.Substring(start, end - start);
                        // A repeated placeholder, such as {a} used twice, shares one input port;
                        // the Replace below substitutes every occurrence.
                        if (!variables.Contains(variable))
                        {
                            variables.Add(variable);
                            // Initial entry only: the getter overwrites it with the input value
                            // before each substitution.
                            values.Add(variable, "Null");
                        }
                    }

                }
            }
            for (int i = 0; i < variables.Count; i++)
            {
                inputs.Add(variables[i], AddValueInput<string>(variables[i]));
            }

            // Each read copies every input into values, then replaces each {name} in the stored
            // text. For example, "Hi {who}" with who = Bob gives "Hi Bob". Replacements follow
            // first appearance, so if a's value contains {b} and b comes later, that text is
            // replaced too. A null value removes the placeholder, as String.Replace does with a
            // null replacement.
            AddValueOutput<string>("Text", () =>
            {
                int i;
                for (i = 0; i < variables.Count; i++)
                {
                    values[variables[i]] = inputs[variables[i]].value;
                }
                var result = expression;

                for (i = 0; i < variables.Count; i++)
                {
                    result = result.Replace("{" + variables[i] + "}", values[variables[i]]);
                }

                return result;
            });
        }

        public override string name { get { return !string.IsNullOrEmpty(expression) ? expression : "Text"; } }
    }

    //___________________________________________________________________________________
    //_______________________________________UTILITY_____________________________________

    [Description("Use this for organization. It returns exactly what is provided in the input.")]
    [Category("Functions/Utility")]
    [Name("Identity Value<T>")]
    public class Identity<T> : PureFunctionNode<T, T>
    {
        public override string name { get { return null; } }
        public override T Invoke(T value) { return value; }
    }

    [Name("Delta Timed Float")]
    [Category("Functions/Utility")]
    public class DeltaTimed : PureFunctionNode<float, float, float>
    {
        /// <summary>
        /// Scales by the last frame's duration. Value 5 and multiplier 2 at 0.02 s per frame give
        /// 0.2, so adding the result every frame accumulates about 10 per second.
        /// </summary>
        public override float Invoke(float value, float multiplier) { return value * multiplier * Time.deltaTime; }
    }

    [Category("Functions/Utility")]
    public class DeltaTimedVector3 : PureFunctionNode<Vector3, Vector3, float>
    {
        public override Vector3 Invoke(Vector3 value, float multiplier) { return value * multiplier * Time.deltaTime; }
    }

    [Description("Returns either one of the two inputs, based on the boolean condition")]
    [Category("Functions/Utility")]
    public class SwitchValue<T> : PureFunctionNode<T, bool, T, T>
    {
        public override T Invoke(bool condition, T isTrue, T isFalse) { return condition ? isTrue : isFalse; }
    }

    [System.Obsolete]
    [Category("Functions/Utility")]
    public class PickValue<T> : PureFunctionNode<T, int, IList<T>>
    {
        /// <summary>
        /// Any exception from the lookup, such as an index outside the list or a null list, gives
        /// default(T) instead.
        /// </summary>
        public override T Invoke(int index, IList<T> values)
        {
            try { return values[index]; }
            catch { return default(T); }
        }
    }

    [Category("Functions/Utility")]
    public class GetComponent<T> : PureFunctionNode<T, GameObject> where T : Component
    {
        /// <summary>
        /// The last component found. It is reused while it still belongs to the requested
        /// GameObject, so repeated reads on one object skip GetComponent.
        /// </summary>
        private T _component;
        public override T Invoke(GameObject gameObject)
        {
            if ( gameObject == null ) { return null; }
            // Unity's == treats a destroyed component as null, so a destroyed cached component is
            // fetched again. If the object has no T, the cache stays null and the lookup is
            // repeated on each call.
            if ( _component == null || _component.gameObject != gameObject )
            {
                _component = gameObject.GetComponent<T>();
            }
            return _component;
        }
    }

    [Category("Functions/Utility")]
    public class Instantiate<T> : CallableFunctionNode<T, T, Vector3, Quaternion, Transform> where T : Object
    {
        public override T Invoke(T original, Vector3 position, Quaternion rotation, Transform parent)
        {
            if ( original == null ) { return null; }
            return Object.Instantiate(original, position, rotation, parent);
        }
    }

    [Category("Functions/Utility")]
    public class GetChildTransforms : PureFunctionNode<Transform[], Transform>
    {
        /// <summary>
        /// Enumerating a Transform yields its direct children in order, not deeper descendants.
        /// </summary>
        public override Transform[] Invoke(Transform parent) { return parent.transform.Cast<Transform>().ToArray(); }
    }

    [Category("Functions/Utility")]
    public class Wait : LatentActionNode<float>
    {
        public float timeLeft { get; private set; }

        /// <summary>
        /// Counts down by Time.deltaTime, yielding once per frame, and ends when timeLeft reaches
        /// 0. For example, 0.05 s at 0.02 s per frame goes 0.03, 0.01, then 0 after clamping, so it
        /// takes three frames. A time of 0 or less ends at once without yielding.
        /// </summary>
        public override IEnumerator Invoke(float time)
        {
            timeLeft = time;
            while ( timeLeft > 0f )
            {
                timeLeft -= Time.deltaTime;
                // Clamping keeps timeLeft from showing a negative remainder after the last frame.
                timeLeft = Mathf.Max(timeLeft, 0);
                yield return null;
            }
        }
    }

    [Description("Caches the value only when the node is called.")]
    [Category("Functions/Utility")]
    public class Cache<T> : CallableFunctionNode<T, T>
    {
        public override T Invoke(T value) { return value; }
    }

    [Category("Functions/Utility")]
    public class LogValue : CallableActionNode<object>
    {
        public override void Invoke(object obj) { Debug.Log(obj); }
    }

    [Category("Functions/Utility")]
    public class LogText : CallableActionNode<string>
    {
        public override void Invoke(string text) { Debug.Log(text); }
    }

    [Category("Functions/Utility")]
    public class LogErrorText : CallableActionNode<string>
    {
        public override void Invoke(string text) { Debug.LogError(text); }
    }

    [Category("Functions/Utility")]
    public class SendEvent : CallableActionNode<GraphOwner, string>
    {
        /// <summary>
        /// target must not be null. The event goes only to that owner, while SendGlobalEvent goes
        /// through the static Graph.SendGlobalEvent.
        /// </summary>
        public override void Invoke(GraphOwner target, string eventName) { target.SendEvent(new EventData(eventName)); }
    }

    [Category("Functions/Utility")]
    public class SendEvent<T> : CallableActionNode<GraphOwner, string, T>
    {
        /// <summary>
        /// Same as SendEvent, with eventValue carried in a typed EventData&lt;T&gt;.
        /// </summary>
        public override void Invoke(GraphOwner target, string eventName, T eventValue) { target.SendEvent(new EventData<T>(eventName, eventValue)); }
    }

    [Category("Functions/Utility")]
    public class SendGlobalEvent : CallableActionNode<string>
    {
        public override void Invoke(string eventName) { Graph.SendGlobalEvent(new EventData(eventName)); }
    }

    [Category("Functions/Utility")]
    public class SendGlobalEvent<T> : CallableActionNode<string, T>
    {
        /// <summary>
        /// Typed variant of SendGlobalEvent; eventValue travels with the event.
        /// </summary>
        public override void Invoke(string eventName, T eventValue) { Graph.SendGlobalEvent(new EventData<T>(eventName, eventValue)); }
    }
}
