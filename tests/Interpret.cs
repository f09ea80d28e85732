namespace Flowgorithm.Tests
{
    /// <summary>Runs one expression through Exp's own interpreter, as a program run does, and keeps its value.</summary>
    static class Interpret
    {
        class Capture : Exp.IExpression
        {
            public Exp.Instance Value;
            readonly Exp.ExpressionList subs = new Exp.ExpressionList(1);
            public Capture(Exp.IExpression expression) { subs[0] = expression; }
            public Exp.ExpressionList SubExpressions { get { return subs; } }
            public Exp.Status.Data Initialize(Exp.ScopeEnviron environ, Exp.Instance values) { return new Exp.Status.Data(); }
            public Exp.EvaluateResult Evaluate(int count, Exp.ScopeEnviron environ, Exp.Instance values)
            {
                Value = values[0];
                return new Exp.EvaluateResult(values[0]);
            }
            public Exp.ConfirmResult Confirm(Exp.ScopeEnviron environ, Exp.Instance values, Exp.Instance value) { return new Exp.ConfirmResult(); }
        }

        /// <summary>The value and the status code that ended the run (Complete, or an error).</summary>
        public static (Exp.Instance Value, Exp.Status.Code Code) Run(Exp.IExpression expression, Exp.ScopeEnviron global = null)
        {
            var capture = new Capture(expression);
            var interpreter = new Exp.Interpeter { RootExpression = capture };
            interpreter.Start(global ?? new Exp.ScopeEnviron(), "Main");
            Exp.Status.Data status;
            do status = interpreter.Execute(); while (status.Code == Exp.Status.Code.Ok);
            return (capture.Value, status.Code);
        }
    }
}
