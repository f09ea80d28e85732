namespace Flowgorithm
{
    /// <summary>
    /// How a generator recases identifiers before formatting them (CodeGenerator.makeVariableID).
    /// </summary>
    enum NamingConvention
    {
        NoChange,
        Camel,
        Proper,
        Lower,
        Upper
    }

    /// <summary>
    /// Where a mapped name was declared; templates see it as the flag "from-" + NameMap.SourceName.
    /// </summary>
    enum NameSource
    {
        Unknown,
        Function,
        Parameter,
        Declare
    }

    /// <summary>
    /// What a generated expression came from; templates see literals and variables as flags.
    /// </summary>
    enum GenerateExpSource
    {
        Expression,
        Variable,
        Literal
    }
}
