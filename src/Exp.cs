/*
 * Implements a step-by-step interpreter for flowchart expressions. An Instance holds a scalar as
 * culture-neutral text, or an array of element Instances. A ScopeEnviron chain resolves variables,
 * methods, streams and the call stack by trying its own level first and then its parents.
 * Literals, Get, operators, library functions and Call all implement IExpression. Interpeter.Start
 * pushes one ActivationRecord for RootExpression, and each Execute call moves the top record one
 * step: initialize, evaluate each sub-expression into a child record, evaluate, confirm after a
 * deferral, then hand the value to the parent. Errors and suspensions travel as Status.Data codes;
 * any negative code ends the run, and Stream queues and files carry program input and output.
 */
using System;
using System.Linq;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;
using System.Globalization;

namespace Flowgorithm
{
    /// <summary>
    /// Static container that nests the interpreter's types and keeps the shared number-format
    /// helpers and the string-to-value conversion routines used across them.
    /// </summary>
    [ComVisible(false)]
    public static class Exp
    {
        #region Helper Classes

        /// <summary>
        /// Collection of integer numbers
        /// </summary>
        public class IntegerList : ArrayList
        {
            /// <summary>
            /// Append a number to the list
            /// </summary>
            /// <param name="number">Number to Append</param>
            /// <returns>Index where the number was appended</returns>
            public int Add(int number)
            {
                // Boxes the value as a long rather than an int, because the indexer unboxes with a
                // (long) cast and unboxing a boxed int as long throws InvalidCastException. A long
                // argument cannot bind to this overload, since there is no implicit long-to-int
                // conversion, so it goes to ArrayList.Add(object) and is likewise stored as a
                // boxed long.
                return base.Add((long)number);
            }
            /// <summary>
            /// Get number at given index
            /// </summary>
            public new long this[int index]
            {
                // Unboxes as long; an element put in through the base ArrayList as some other
                // boxed type, such as a boxed int, makes this cast throw InvalidCastException.
                get { return (long)base[index]; }
                // Stores a boxed long, keeping every element readable by the getter above.
                set { base[index] = value; }
            }
            /// <summary>
            /// Copies each argument in order through Add, so IntegerList(3, 7) holds the longs 3
            /// and 7 at indices 0 and 1. For a C# params array the bounds are 0 and Length - 1, and
            /// an empty call leaves the list empty.
            /// </summary>
            public IntegerList(params int[] list)
            {
                for (int i = list.GetLowerBound(0); i <= list.GetUpperBound(0); i++)
                {
                    Add(list[i]);
                }
            }
        }
        /// <summary>
        /// Tag kept on each Variable; the Variable constructors store it as passed and do not
        /// interpret it.
        /// </summary>
        public enum VariableCategory
        {
            Hidden,
            Local,
            Parameter
        }

        /// <summary>
        /// Global or local user defined varaible
        /// </summary>
        public class Variable
        {
            /// <summary>
            /// Matched by VariableList.FindIndex through ASCII.TrimEquals rather than by plain
            /// string equality.
            /// </summary>
            public string Name;
            /// <summary>
            /// Every constructor here starts it as false; this class never changes it afterwards.
            /// </summary>
            public bool Locked;
            /// <summary>
            /// Holds the value. An array variable keeps all its elements inside this one Instance,
            /// and an element assignment changes those element objects in place rather than
            /// replacing them.
            /// </summary>
            public Instance Instance;
            public VariableCategory Category;

            /// <summary>
            /// Starts with an Instance whose data is null, so a Get of this variable before any
            /// assignment reports VarNotInitialized instead of returning a value.
            /// </summary>
            public Variable(string name, Exp.BaseType type, Exp.VariableCategory category)
            {
                this.Name = name;
                Locked = false;

                this.Instance = new Instance(type);
                this.Category = category;
            }
            /// <summary>
            /// Parses value into the requested type through Instance(string, BaseType), which
            /// normalizes the text; for example an Integer variable built from "3.9" stores "3",
            /// and a Boolean from "TRUE" stores "true".
            /// </summary>
            public Variable(string name, string value, Exp.BaseType type, Exp.VariableCategory category)
            {
                this.Name = name;
                Locked = false;

                this.Instance = new Instance(value, type);
                this.Category = category;
            }
            /// <summary>
            /// Shares the given Instance object rather than copying it, so a later assignment
            /// through either this variable or the other holder of the object is seen by both.
            /// </summary>
            public Variable(string name, Instance instance, Exp.VariableCategory category)
            {
                this.Name = name;
                Locked = false;

                this.Instance = instance;
                this.Category = category;
            }
            /// <summary>
            /// Creates either a scalar is arraySize == 0 or an array of instances
            /// </summary>
            /// <param name="arraySize">Size of array or 0 to denote scalar varaible</param>
            public Variable(string name, int arraySize, Exp.BaseType type, Exp.VariableCategory category)
            {
                this.Name = name;
                Locked = false;

                // Zero selects a scalar; any other size builds an array of that many elements,
                // each starting with null data so every element reads as unassigned until set.
                if (arraySize != 0)
                {
                    this.Instance = new Exp.Instance(arraySize, type);
                }
                else
                {
                    this.Instance = new Exp.Instance(type);
                }
                this.Category = category;
            }
        }

        /// <summary>
        /// List of Varaible objects.
        /// </summary>
        public class VariableList
        {
            /// <summary>
            /// Appends without checking for an existing name. FindIndex returns the first match, so
            /// a later variable with a duplicate name stays hidden behind the earlier one.
            /// </summary>
            public int Add(Variable Item)
            {
                return items.Add(Item);
            }
            /// <summary>
            /// Access Variable object by index
            /// </summary>
            public Variable this[int Index]
            {
                // Returns null if the stored item is not a Variable; an index outside 0..Count-1
                // throws ArgumentOutOfRangeException from ArrayList.
                get { return items[Index] as Variable; }
            }
            /// <summary>
            /// Access Variable object by name
            /// </summary>
            public Variable this[string Name]
            {
                get
                {
                    // Name lookup returns null rather than throwing when no variable matches, so
                    // callers must test the result.
                    int i = FindIndex(Name);
                    Variable var = null;
                    if (i != -1)
                        var = items[i] as Variable;
                    return var;
                }
            }
            /// <summary>
            /// Find position of varaible in list
            /// </summary>
            /// <param name="name">Name of variable to search for</param>
            /// <returns>Index of varaible (-1 if not found)</returns>
            public int FindIndex(string name)
            {
                int i = -1;
                // The loop condition stops as soon as i is set, so the first match in insertion
                // order wins and -1 remains only when nothing matches.
                for (int t = 0; t < items.Count && i == -1; t++)
                {
                    if (ASCII.TrimEquals((items[t] as Variable).Name, name))
                        i = t;
                }
                return i;
            }
            public void Clear()
            {
                items.Clear();
            }
            public int Count
            {
                get { return items.Count; }
            }

            /// <summary>
            /// Holds Variable objects in insertion order; Add is the only way items get in.
            /// </summary>
            private ArrayList items = new ArrayList();
        }

        /// <summary>
        /// Parameter of to declarations (Name and DataType) Used for Main and SubFlows
        /// </summary>
        public class Parameter
        {
            /// <summary>
            /// Parameter name
            /// </summary>
            private string name;
            /// <summary>
            /// The setter trims, so assigning "  x " stores "x"; assigning null throws
            /// NullReferenceException from Trim.
            /// </summary>
            public string Name
            {
                get { return name; }
                set { name = value.Trim(); }
            }
            /// <summary>
            /// Data type indictor
            /// </summary>
            public BaseType Type;
            /// <summary>
            /// Is type of array
            /// </summary>
            public bool IsArray;

            /// <summary>
            /// Creates an empty parameter
            /// </summary>
            public Parameter()
            {
                // Goes through the trimming Name setter with an empty string, and leaves Type as
                // None until a caller sets it.
                Name = "";
                Type = BaseType.None;
                IsArray = false;
            }
            /// <summary>Parameter with the given name and type</summary>
            /// <param name="name">Name</param>
            /// <param name="type">Base type</param>
            public Parameter(string name, BaseType type)
            {
                this.Name = name;
                this.Type = type;
                this.IsArray = false;
            }
            /// <summary>Parameter with the given name, type, and isArray</summary>
            /// <param name="name">Name</param>
            /// <param name="type">Base type</param>
            /// <param name="isArray">True if array, false if not</param>
            public Parameter(string name, Exp.BaseType type, bool isArray)
            {
                this.Name = name;
                this.Type = type;
                this.IsArray = isArray;
            }

            /// <summary>
            /// Returns the type name followed by the name of the Parameter
            /// </summary>
            public override string ToString()
            {
                // For example an Integer array parameter named list renders as "Integer Array
                // list".
                return TypeName() + " " + Name;
            }

            /// <summary>
            /// Uses the enum member name, so BaseType.Real gives "Real", and an array adds the "
            /// Array" suffix.
            /// </summary>
            public string TypeName()
            {
                if (IsArray)
                    return Type.ToString() + " Array";
                else
                    return Type.ToString();
            }
        }

        /// <summary>
        /// List of SubFlowParameter objects.
        /// </summary>
        public class ParameterList
        {
            public int Add(Parameter item)
            {
                // Appends at the end and returns the new position; duplicates are not checked,
                // which Contains can be used to prevent.
                return items.Add(item);
            }
            public Parameter this[int index]
            {
                get { return (Parameter)items[index]; }
                // Replaces in place; the index must already exist, since ArrayList's indexer
                // cannot grow the list.
                set { items[index] = value; }
            }
            public void Clear()
            {
                items.Clear();
            }
            public int Count
            {
                get { return items.Count; }
            }
            /// <summary>
            /// ArrayList.Remove uses Equals, which Parameter does not override, so only this same
            /// object is removed, and only its first occurrence.
            /// </summary>
            public void Remove(Parameter item)
            {
                items.Remove(item);
            }
            public void RemoveAt(int index)
            {
                items.RemoveAt(index);
            }
            /// <summary>
            /// Index may equal Count to append at the end; a larger index throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public void InsertAt(int index, Parameter item)
            {
                items.Insert(index, item);
            }
            /// <summary>
            /// Scans every item without stopping early and reports whether any name matches through
            /// ASCII.TrimEquals.
            /// </summary>
            public Boolean Contains(string name)
            {
                int i;
                Boolean found = false;
                for (i = 0; i < items.Count; i++)
                    if (ASCII.TrimEquals(this[i].Name, name)) found = true;
                return found;
            }
            private ArrayList items = new ArrayList();
        }

        /// <summary>
        /// List of SubFlowList objects 
        /// </summary>
        public class MethodList
        {
            public int Add(IMethod item)
            {
                // The index returned is where the item sat before the Sort on the next line, which
                // orders entries by each method's IComparable implementation and can move it.
                int i = items.Add(item);
                // Sorting after each insert keeps the list ordered; all items must be comparable
                // with one another or ArrayList.Sort throws InvalidOperationException.
                items.Sort();
                return i;
            }
            public IMethod this[int Index]
            {
                get { return items[Index] as IMethod; }
                // Replacing an entry through this setter does not re-sort the list.
                set { items[Index] = value; }
            }
            public IMethod this[string Name]
            {
                get
                {
                    // Name lookup returns null rather than throwing when no method matches.
                    int i = FindIndex(Name);
                    if (i != -1)
                        return items[i] as IMethod;
                    else
                        return null;
                }
            }
            public void Clear()
            {
                items.Clear();
            }
            public int Count
            {
                get { return items.Count; }
            }
            /// <summary>
            /// Find position of the method given the name
            /// </summary>
            /// <param name="name">Name to search for</param>
            /// <returns>Index of method (-1 if not found)</returns>
            public int FindIndex(string name)
            {
                int i = -1;
                // Stops at the first match, so with duplicate names the earliest entry in sorted
                // order is found.
                for (int t = 0; t < items.Count && i == -1; t++)
                {
                    if (ASCII.TrimEquals((items[t] as IMethod).Name, name))
                        i = t;
                }
                return i;
            }
            public Boolean Contains(string Name)
            {
                return (FindIndex(Name) != -1);
            }
            /// <summary>
            /// Removes only the first match and does nothing when the name is absent.
            /// </summary>
            public void Remove(string Name)
            {
                int i = FindIndex(Name);
                if (i != -1)
                    items.RemoveAt(i);
            }
            private ArrayList items = new ArrayList();
        }

        #endregion

        #region Call Stack

        /// <summary>
        /// One entry of the virtual call stack: the method name and the VariableList of that call's
        /// scope. Call.Evaluate and Interpeter.Start pass the callee scope's LocalVariables object
        /// itself, so variables declared later in that scope show up through this entry.
        /// </summary>
        public class VirtualCall
        {
            public string Name;
            public VariableList Variables;

            public VirtualCall(string func, VariableList vars)
            {
                Name = func;
                Variables = vars;
            }
            /// <summary>
            /// Empty entry with a blank name and no variables, returned by VirtualCallStack when
            /// there is nothing at the requested position.
            /// </summary>
            public VirtualCall()
            {
                Name = "";
                Variables = new VariableList();
            }
        }
        /// <summary>
        /// Keeps the most recent call at index 0: Push inserts at the front and Pop removes from
        /// the front.
        /// </summary>
        public class VirtualCallStack
        {
            private ArrayList list;

            public VirtualCallStack()
            {
                list = new ArrayList();
            }
            public int Count
            {
                get { return list.Count; }
            }
            public VirtualCall this[int index]
            {
                get
                {
                    // Out-of-range indices yield a fresh empty VirtualCall instead of throwing, so
                    // a caller walking from 0 upwards can read past the end without a bounds
                    // check.
                    if (index >= 0 && index < list.Count)
                        return list[index] as VirtualCall;
                    else
                        return new VirtualCall();
                }
            }
            public void Push(VirtualCall item)
            {
                // Inserting at 0 shifts existing entries up by one, so after two pushes index 1
                // holds the caller of the call at index 0.
                list.Insert(0, item);
            }
            public VirtualCall Pop()
            {
                // On an empty stack a new empty entry is returned rather than an exception being
                // thrown.
                if (list.Count >= 1)
                {
                    VirtualCall value = list[0] as VirtualCall;
                    list.RemoveAt(0);
                    return value;
                }
                else
                    return new VirtualCall();
            }
            public void Clear()
            {
                list.Clear();
            }
        }

        #endregion
        /// <summary>
        /// One level of a scope chain. Lookups for variables, streams, methods and the call stack
        /// try this level first and then walk Parent up to the root, so an inner name hides an
        /// outer one with the same name.
        /// </summary>
        public class ScopeEnviron
        {
            /// <summary>
            /// Null at the root. Call.Evaluate sets it to the scope where the called method is
            /// declared, not to the calling scope.
            /// </summary>
            public ScopeEnviron Parent;
            /// <summary>
            /// Call.Evaluate stores the evaluated argument values here, one element per argument in
            /// order, for the method body to read.
            /// </summary>
            public Instance External;
            public VariableList LocalVariables;
            public MethodList LocalMethods;
            public StreamList LocalStreams;
            /// <summary>
            /// Left null by both constructors; the CallStack property then walks to the nearest
            /// ancestor that has one, and Interpeter.Start gives the global scope one if it lacks
            /// it.
            /// </summary>
            public VirtualCallStack LocalCallStack;

            /// <summary>
            /// Builds a root scope with Parent left null.
            /// </summary>
            public ScopeEnviron()
            {
                External = new Instance();
                LocalVariables = new VariableList();
                LocalMethods = new MethodList();
                LocalStreams = new StreamList();
            }
            /// <summary>
            /// Builds a nested scope whose lookups fall back to Parent.
            /// </summary>
            public ScopeEnviron(ScopeEnviron Parent)
            {
                this.Parent = Parent;
                External = new Instance();
                LocalVariables = new VariableList();
                LocalMethods = new MethodList();
                LocalStreams = new StreamList();
            }
            public ScopeEnviron Root()
            {
                // Recurses up the Parent links until a scope without a parent is reached.
                if (Parent == null)
                    return this;
                else
                    return Parent.Root();
            }
            /// <summary>
            /// Resolves locally first, then through the parent chain; returns null only when no
            /// level declares the name.
            /// </summary>
            public Variable Variable(string name)
            {
                int i = LocalVariables.FindIndex(name);
                if (i != -1)
                    return LocalVariables[i] as Variable;

                if (Parent != null)
                    return Parent.Variable(name);
                else
                    return null;
            }
            /// <summary>
            /// Uses StreamList.FindIndex, which compares names exactly with ==, unlike the variable
            /// and method lookups.
            /// </summary>
            public Stream Stream(string name)
            {
                int i = LocalStreams.FindIndex(name);

                if (i != -1)
                    return LocalStreams[i] as Stream;

                if (Parent != null)
                    return Parent.Stream(name);
                else
                    return null;
            }
            /// <summary>
            /// Returns the nearest LocalCallStack up the chain, or null when no level has one.
            /// Call.Evaluate pushes onto the result directly, so a stack must exist somewhere above
            /// a scope before a call runs there.
            /// </summary>
            public VirtualCallStack CallStack
            {
                get
                {
                    if (LocalCallStack == null)
                    {
                        if (Parent != null)
                        {
                            return Parent.CallStack;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return LocalCallStack;
                    }
                }
            }
            /// <summary>
            /// Resolves the same way as Variable(name): the local list, then the parent chain,
            /// returning null when nothing matches.
            /// </summary>
            public Variable Variable(string name, Instance Arguments)
            {
                int i = LocalVariables.FindIndex(name);
                if (i != -1)
                    return LocalVariables[i] as Variable;

                if (Parent != null)
                    return Parent.Variable(name);
                else
                    return null;
            }
            public Boolean HasVariable(string name)
            {
                // The trimmed name is what both the local lookup and the recursive calls on the
                // parents receive.
                name = name.Trim();

                if (LocalVariables.FindIndex(name) != -1)
                    return true;
                if (Parent != null)
                    return Parent.HasVariable(name);
                else
                    return false;
            }
            public Boolean HasStream(string name)
            {
                // Trimming matters here because StreamList.FindIndex compares names exactly, so
                // "file " would otherwise not find "file".
                name = name.Trim();

                if (LocalStreams.FindIndex(name) != -1)
                    return true;
                if (Parent != null)
                    return Parent.HasStream(name);
                else
                    return false;
            }
            /// <summary>
            /// Resolves a method name locally first, then through the parents; null when no level
            /// declares it.
            /// </summary>
            public IMethod Method(string name)
            {
                int i = LocalMethods.FindIndex(name);
                if (i != -1)
                    return LocalMethods[i] as IMethod;

                if (Parent != null)
                    return Parent.Method(name);
                else
                    return null;
            }
            /// <summary>
            /// Returns the scope whose own LocalMethods declares the name; Call.Evaluate uses it as
            /// the new call scope's parent. Null if no level declares the name.
            /// </summary>
            public ScopeEnviron MethodEnviron(string name)
            {
                if (LocalMethods.Contains(name))
                    return this;

                if (Parent != null)
                    return Parent.MethodEnviron(name);
                else
                    return null;
            }
        }

        /// <summary>
        /// Everything we know that's contained in Instance
        /// </summary>
        public class Instance : IExpression
        {
            /// <summary>
            /// For arrays this is the element type; for scalars it selects how incoming text is
            /// parsed and normalized and which assignments are accepted.
            /// </summary>
            public BaseType Type;
            /// <summary>
            /// Empty list in the constructors that set it, which makes a literal Instance a leaf
            /// expression with no sub-values to compute before Evaluate.
            /// </summary>
            private ExpressionList subs;
            /// <summary>
            /// The scalar value kept as text: "true" or "false" for Boolean, culture-neutral number
            /// text for Integer and Real, raw text for strings. Null means the value has not been
            /// assigned yet.
            /// </summary>
            private string data;
            /// <summary>
            /// Element count; zero for scalars. Count and IsValidSubscript read it.
            /// </summary>
            private int arraySize;
            private Boolean isArray;
            /// <summary>
            /// Set when a Real came out infinite or NaN; the arithmetic operators read it through
            /// IsOverflow to report Overflow.
            /// </summary>
            private Boolean isOverflow;
            /// <summary>
            /// Element Instances of an array, in index order; empty for scalars.
            /// </summary>
            private ArrayList array;

            /// <summary>
            /// Determines if "int" value is within the given range
            /// </summary>
            /// <param name="min">Lowest allowed value</param>
            /// <param name="max">Highest allowed value</param>
            /// <returns></returns>
            public bool IsWithinRange(long min, long max)
            {
                // Compares as double, so a Real 2.5 lies within (1, 10) and the caller still has
                // to truncate it. Boolean, String, Character and None types answer false.
                double val;
                switch (Type)
                {
                    case BaseType.Integer:
                    case BaseType.Real:
                        val = ToReal();
                        return val >= min && val <= max;
                    default:
                        return false;
                }
            }

            public bool IsOverflow
            {
                get { return isOverflow; }
            }
            private static bool isOverflowValue(double val)
            {
                // Infinity of either sign and NaN both count, so 1e308 * 10 and the NaN from
                // Math.Pow(-8, 0.5) are both flagged.
                return Double.IsInfinity(val) || Double.IsNaN(val);
            }

            /// <summary>
            /// Creates a scalar or array instance based of arraySize. if arraySize == 0 then scalar, else array
            /// </summary>
            /// <param name="arraySize">Size of array (0 for scalar)</param>
            /// <param name="type">Type of element</param>
            public Instance(int arraySize, Exp.BaseType type)
            {
                // Zero builds a scalar with no elements; any other size builds an array of
                // independent elements of the given type.
                array = new ArrayList();
                if (arraySize == 0)
                {
                    isArray = false;
                    isOverflow = false;
                    Type = type;
                    this.arraySize = 0;
                }
                else
                {
                    isArray = true;
                    isOverflow = false;
                    Type = type;
                    this.arraySize = arraySize;
                    for (int i = 0; i < arraySize; i++)
                    {
                        // Each element is its own Instance with null data, so reading one through
                        // Get before it is assigned reports VarNotInitialized.
                        array.Add(new Instance(type));
                    }
                }
            }

            /// <summary>
            /// Type None and null data: the empty value EvaluateResult uses when no result value is
            /// produced.
            /// </summary>
            public Instance()
            {
                subs = new ExpressionList();
                array = new ArrayList();

                isArray = false;
                isOverflow = false;
                Type = BaseType.None;
                data = null;
            }
            public Instance(BaseType Type)
            {
                subs = new ExpressionList();
                array = new ArrayList();

                isArray = false;
                isOverflow = false;
                this.Type = Type;
                data = null;
            }
            /// <summary>
            /// A scalar copy takes the same data text and overflow flag; an array copy duplicates
            /// each element and starts with the overflow flag cleared. The arithmetic operators
            /// wrap their result in one of these copies.
            /// </summary>
            public Instance(Instance copy)
            {
                array = new ArrayList();
                if (copy.arraySize == 0)
                {
                    isArray = false;
                    isOverflow = copy.IsOverflow;
                    Type = copy.Type;
                    arraySize = 0;
                    data = copy.data;
                }
                else
                {
                    isArray = true;
                    isOverflow = false;
                    Type = copy.Type;
                    arraySize = copy.arraySize;
                    for (int i = 0; i < arraySize; i++)
                    {
                        // Recurses through copy[i], so element Instances are duplicated rather
                        // than shared with the source.
                        array.Add(new Instance(copy[i]));
                    }
                }
            }
            /// <summary>
            /// Normalizes incoming text into the stored form for the requested type, so later
            /// comparisons and conversions see one spelling per value.
            /// </summary>
            public Instance(string data, BaseType type)
            {
                subs = new ExpressionList();
                array = new ArrayList();

                isArray = false;
                Type = type;
                switch (type)
                {
                    case BaseType.Boolean:
                        // Any casing of "true" stores "true"; every other text, such as "yes",
                        // stores "false". Null text throws NullReferenceException inside
                        // ConvertBoolean.
                        this.data = ConvertBoolean(data) ? "true" : "false"; //normalize data
                        isOverflow = false;
                        break;
                    case BaseType.Integer:
                        // Goes through ConvertReal and truncates toward zero: "3.9" stores "3",
                        // "-3.9" stores "-3", and unparsable text stores "0".
                        long intVal = ConvertInteger(data);
                        this.data = intVal.ToString();
                        isOverflow = false;
                        break;
                    case BaseType.Real:
                        // Unparsable text becomes 0.0, and because the value is re-formatted
                        // "2.50" is stored as "2.5".
                        double doubleVal = ConvertReal(data);
                        this.data = doubleVal.ToString(NumberFormat);
                        // An infinite or NaN result of parsing marks the value as overflowed.
                        isOverflow = Instance.isOverflowValue(doubleVal);
                        break;
                    // String, Character and None keep their text exactly as given, including null.
                    default: //don't touch string data
                        this.data = data;
                        isOverflow = false;
                        break;
                }
            }
            /// <summary>
            /// Plain text constructor; the result is always typed String, never Character.
            /// </summary>
            public Instance(string data)
            {
                subs = new ExpressionList();
                array = new ArrayList();

                isArray = false;
                isOverflow = false;
                Type = BaseType.String;
                this.data = data;
            }

            public Instance(bool data)
            {
                subs = new ExpressionList();
                array = new ArrayList();

                isArray = false;
                isOverflow = false;
                Type = BaseType.Boolean;
                // Stores the normalized spelling used by the Boolean branch of the string
                // constructor.
                this.data = data ? "true" : "false";
            }

            public Instance(double data)
            {
                subs = new ExpressionList();
                array = new ArrayList();

                isArray = false;
                // Flags infinity and NaN so the arithmetic operators can report Overflow for this
                // result.
                isOverflow = Instance.isOverflowValue(data);
                Type = BaseType.Real;
                // Formatted with NumberFormat, so 5.0 is stored as "5" and 2.5 as "2.5" whatever
                // the machine's culture.
                this.data = ConvertString(data);
            }

            public Instance(long data)
            {
                subs = new ExpressionList();
                array = new ArrayList();

                isArray = false;
                isOverflow = data < IntegerMin || data > IntegerMax;
                Type = BaseType.Integer;
                // Formatted with NumberFormat so digits and the minus sign do not depend on the
                // current culture.
                this.data = data.ToString(NumberFormat);
            }

            public Boolean IsArray
            {
                get { return isArray; }
            }
            public int Count
            {
                get { return arraySize; }
            }
            /// <summary>
            /// Zero-based: for a 5-element array indices 0 to 4 are valid. For a scalar arraySize
            /// is 0, so every index fails.
            /// </summary>
            public Boolean IsValidSubscript(int index)
            {
                return ((index >= 0) && (index < arraySize));
            }
            /// <summary>
            /// Checks the stored text with the static CanConvertReal scan; arrays answer false.
            /// </summary>
            public Boolean CanConvertReal()
            {
                return Exp.CanConvertReal(data) && !isArray;
            }
            /// <summary>
            /// Uses the same scan as CanConvertReal, so "3.7" passes and is truncated when later
            /// converted.
            /// </summary>
            public Boolean CanConvertInteger()
            {
                return Exp.CanConvertReal(data) && !isArray;
            }
            /// <summary>
            /// Any assigned scalar with a known type qualifies, which lets Concatenate join numbers
            /// and Booleans with text.
            /// </summary>
            public Boolean CanConvertString()
            {
                return ((!IsNull) && (Type != BaseType.None) && !isArray);
            }

            public Instance this[int Index]
            {
                // For a scalar the element list is empty, so any index throws
                // ArgumentOutOfRangeException; GetValue checks IsValidSubscript before reading.
                get { return (array[Index] as Instance); }
                set { array[Index] = value; }
            }

            public Boolean IsString
            {
                // Character counts as a string here, so operators and functions that test IsString
                // accept both.
                get { return ((Type == BaseType.String) || (Type == BaseType.Character)) && !isArray; }
            }
            public Boolean IsInteger
            {
                get { return (Type == BaseType.Integer) && !isArray; }
            }
            public Boolean IsReal
            {
                get { return (Type == BaseType.Real) && !isArray; }
            }
            public Boolean IsNumber
            {
                // True for Integer and Real scalars; the operators use it to decide whether to
                // compare or compute as double.
                get { return (IsInteger || IsReal) && !isArray; }
            }
            public Boolean IsBoolean
            {
                get { return (Type == BaseType.Boolean) && !isArray; }
            }
            public Boolean IsNull
            {
                get
                {
                    // Arrays never count as null even when elements are unassigned, so Get can
                    // return a whole array without the VarNotInitialized check stopping it.
                    if (IsArray)
                        return false;
                    else
                        return data == null;
                }
            }
            /// <summary>
            /// Used to fill the type fields of error messages; an array gets the " Array" suffix,
            /// for example "Integer Array".
            /// </summary>
            public String TypeName()
            {
                string baseName;
                switch (Type)
                {
                    case BaseType.Boolean:
                        baseName = "Boolean";
                        break;
                    case BaseType.Integer:
                        baseName = "Integer";
                        break;
                    case BaseType.Real:
                        baseName = "Real";
                        break;
                    case BaseType.String:
                        baseName = "String";
                        break;
                    default:
                        baseName = "None";
                        break;
                }
                if (isArray)
                {
                    return baseName + " Array";
                }
                else
                {
                    return baseName;
                }
            }
            public double ToReal()
            {
                // Parses the stored text on each call; null or unparsable text gives 0.0 rather
                // than an error.
                return ConvertReal(data);
            }
            public Boolean ToBoolean()
            {
                return ConvertBoolean(data);
            }
            public long ToInteger()
            {
                // Truncates toward zero through a double, so "7.99" gives 7 and "-7.99" gives -7.
                return ConvertInteger(data);
            }

            public override string ToString()
            {
                // Arrays print as a fixed placeholder; a scalar returns its raw stored text, which
                // is null when unassigned.
                if (isArray)
                    return "[...]";
                else
                    return data;
            }
            public Status.Code Assign(Instance assign)
            {
                // Copies a value into this scalar after checking both sides; any error code leaves
                // the current data untouched.
                Status.Code result = Status.Code.Ok;
                // The checks run in this order: an array target needs subscripts, an array source
                // cannot go into a scalar, and an unassigned source is rejected before any type
                // comparison.
                if (isArray)
                    result = Status.Code.MissingSubscripts;
                else if (assign.IsArray)
                    result = Status.Code.AssignTypeMismatch;
                else if (assign.IsNull)
                    result = Status.Code.ArgTypeMismatch;
                else
                {
                    switch (Type)
                    {
                        case BaseType.Boolean:
                            // Boolean targets accept only Boolean sources; numbers are not turned
                            // into truth values.
                            if (assign.Type == BaseType.Boolean)
                                data = assign.data;
                            else
                                result = Status.Code.AssignTypeMismatch;
                            break;
                        case BaseType.Integer:
                            switch (assign.Type)
                            {
                                case BaseType.Integer:
                                    data = assign.data;
                                    break;
                                case BaseType.Real:
                                    // A Real fits when it lies within the long range, and the
                                    // stored value is truncated toward zero: 2.7 assigns 2 and
                                    // -2.7 assigns -2. A value such as 1e20 returns Overflow and
                                    // leaves data as it was.
                                    double val = assign.ToReal();
                                    if (val >= Int64.MinValue && val <= Int64.MaxValue)
                                    {
                                        data = assign.ToInteger().ToString(NumberFormat);
                                    }
                                    else
                                    {
                                        result = Status.Code.Overflow;
                                    }
                                    break;
                                default:
                                    result = Status.Code.AssignTypeMismatch;
                                    break;
                            }
                            break;
                        case BaseType.Real:
                            switch (assign.Type)
                            {
                                // An Integer source keeps its text, so assigning 5 to a Real gives
                                // the data "5" without a decimal point.
                                case BaseType.Real:
                                case BaseType.Integer:
                                    data = assign.data;
                                    break;
                                default:
                                    result = Status.Code.AssignTypeMismatch;
                                    break;
                            }
                            break;
                        case BaseType.String:
                            // String targets accept only String sources; a Character value is
                            // rejected here even though IsString treats both alike.
                            if (assign.Type == BaseType.String)
                            {
                                data = assign.data;
                            }
                            else
                            {
                                result = Status.Code.AssignTypeMismatch;
                            }
                            break;
                    }
                }
                return result;
            }
            public ExpressionList SubExpressions
            {
                get { return subs; }
            }
            /// <summary>
            /// A literal needs no setup step.
            /// </summary>
            public Status.Data Initialize(ScopeEnviron Environ, Instance Values)
            {
                return new Status.Data();
            }
            public EvaluateResult Evaluate(int EvaluateCount, ScopeEnviron Environ, Instance SubExpValues)
            {
                // A literal evaluates to itself in one step; this same object, not a copy, becomes
                // the record's ReturnValue.
                return new EvaluateResult(this);
            }
            /// <summary>
            /// No follow-up work is needed after a literal is returned.
            /// </summary>
            public ConfirmResult Confirm(ScopeEnviron Environ, Instance Values, Instance EvaluatedValue)
            {
                return new ConfirmResult();
            }
        }

        /// <summary>
        /// Cached custom format text, filled on the first read of getFormat.
        /// </summary>
        private static string format = "";
        /// <summary>
        /// Cached format provider, built on the first read of NumberFormat.
        /// </summary>
        private static NumberFormatInfo numberFormat;
        private static CultureInfo culture = null;
        /// <summary>
        /// Bounds used by Instance(long) to set its overflow flag; they equal the full range of
        /// long.
        /// </summary>
        const long IntegerMin = Int64.MinValue;
        const long IntegerMax = Int64.MaxValue;

        /// <summary>
        /// Created on the first read and reused afterwards.
        /// </summary>
        public static CultureInfo getUSCulture
        {
            get
            {
                if (culture == null)
                {
                    culture = new CultureInfo("en-US");
                }
                return culture;
            }
        }

        /// <summary>
        /// Built on the first read when the cached text is null or empty: a custom pattern with one
        /// required integer digit and up to 100 optional fraction digits, so 2.5 formats with one
        /// fraction digit and 3.0 with none.
        /// </summary>
        public static string getFormat
        {
            get
            {
                if (format == null)
                {
                    format = "0." + new string('#', 100);
                }
                else if (format == "")
                {
                    format = "0." + new string('#', 100);
                }
                return format;
            }
        }
        /// <summary>
        /// Culture-independent format provider with "." as the decimal separator and no group
        /// separator, so numbers written with it parse back identically on any machine locale.
        /// Built on the first read and reused.
        /// </summary>
        public static NumberFormatInfo NumberFormat
        {
            get
            {
                if (numberFormat == null)
                {
                    numberFormat = new NumberFormatInfo();
                    numberFormat.NumberDecimalSeparator = ".";
                    numberFormat.NumberGroupSeparator = "";
                    numberFormat.CurrencyDecimalSeparator = ".";
                    numberFormat.CurrencyGroupSeparator = "";
                }
                return numberFormat;
            }
        }
        /// <summary>
        /// Never throws: null text and any parse failure both give 0.0, so "abc" and "" read as
        /// zero.
        /// </summary>
        public static double ConvertReal(string text)
        {
            double result;
            if (text == null)
            {
                result = 0.0;
            }
            else
            {
                try
                {
                    result = Convert.ToDouble(text, NumberFormat);
                }
                catch
                {
                    result = 0.0;
                }
            }
            return result;
        }
        public static long ConvertInteger(string text)
        {
            // Casts the parsed double to long, truncating toward zero, so "3.9" gives 3.
            return (long)ConvertReal(text);
        }
        public static string ConvertString(double number)
        {
            // Formats with NumberFormat so the decimal separator is always ".".
            return number.ToString(NumberFormat);
        }
        public static string ConvertString(int number)
        {
            return number.ToString(NumberFormat);
        }
        public static Boolean ConvertBoolean(string text)
        {
            // Case-insensitive: "TRUE" and "True" give true, any other text false. Null text
            // throws NullReferenceException.
            return text.ToLowerInvariant() == "true";
        }
        /// <summary>
        /// Character scan deciding whether text looks like a plain decimal number: digits, at most
        /// one '.', and a '+' or '-' only as the first character after trimming. So " -3.5 "
        /// passes, while "3-", "1e5", "1,000" and "" fail.
        /// </summary>
        public static bool CanConvertReal(string text)
        {
            int decimalCount, letterCount, signCount;
            decimalCount = 0;
            letterCount = 0;
            signCount = 0;

            if (text == null)
            {
                return false;
            }
            // Trimming first means surrounding spaces neither count as letters nor shift where a
            // leading sign must sit.
            text = text.Trim();

            for (int i = 0; i < text.Length; i++)
            {
                char digit = text[i];
                if (digit == '.')
                {
                    decimalCount++;
                }
                else if (digit == '-' || digit == '+')
                {
                    // A sign counts as misplaced only when it is not the first character.
                    if (i != 0)
                    {
                        signCount++;
                    }
                }
                else if (!char.IsDigit(digit))
                {
                    // Anything else that is not a digit, including spaces inside the text, letters
                    // and commas, counts against the text.
                    letterCount++;
                }
            }
            // Empty text is rejected even though it has no bad characters.
            return text != "" && decimalCount <= 1 && signCount == 0 && letterCount == 0;
        }
        public static bool CanConvertInteger(string text)
        {
            // Integer text uses the real-number rule, so fractions are accepted and truncated by
            // later conversion.
            return CanConvertReal(text);
        }
        public static bool CanConvertBoolean(string text)
        {
            // Case-insensitive, and only the two exact words pass; null text throws.
            string value = text.ToLowerInvariant();
            return value == "true" || value == "false";
        }
        /// <summary>
        /// Picks the check for the required type; types without a case, such as String, accept any
        /// text.
        /// </summary>
        public static bool CanConvert(string text, BaseType requiredType)
        {
            bool result;
            switch (requiredType)
            {
                case BaseType.Boolean:
                    result = CanConvertBoolean(text);
                    break;
                case BaseType.Integer:
                    result = CanConvertInteger(text);
                    break;
                case BaseType.Real:
                    result = CanConvertReal(text);
                    break;
                default:
                    result = true;
                    break;
            }
            return result;
        }

        private static Status.Data SetValue(string name, Instance target, Instance item)
        {
            // Runs Instance.Assign and turns the code it returns into a Status.Data carrying the
            // fields that message needs, with the variable name as given.
            Status.Code result = target.Assign(item);
            switch (result)
            {
                case Exp.Status.Code.MissingSubscripts:
                    return new Status.Data(result, new Status.Field("Name", name));
                case Exp.Status.Code.Overflow:
                    // Overflow is reported as the failed action plus the text of the attempted
                    // assignment, for example "total = 1E+20".
                    return new Exp.Status.Data(result, new Status.Field("Action Name", Exp.Status.Type.Name, "Assign"), new Status.Field("Text", name + " = " + item.ToString()));
                case Exp.Status.Code.AssignTypeMismatch:
                    return new Status.Data(result, new Status.Field("Name", name), new Status.Field("Required Type", Status.Type.Name, target.TypeName()), new Status.Field("Value", item.ToString()));
                default:
                    return new Status.Data();
            }
        }
        public static Status.Data Assign(Variable target, Instance item)
        {
            // Assigns to the variable's own Instance, so a scalar array target fails with
            // MissingSubscripts.
            return SetValue(target.Name, target.Instance, item);
        }
        public static Status.Data Assign(Variable target, Instance subscripts, Instance item)
        {
            // The element is resolved first; a bad subscript returns that status and no assignment
            // is attempted. On success the element Instance inside the array is changed in place.
            GetResult result = GetValue(target, subscripts);
            if (result.Status.IsError)
                return result.Status;
            else
                return SetValue(target.Name, result.Instance, item);
        }
        public static GetResult GetValue(Exp.Variable source)
        {
            // Wraps the whole Instance and never reports an error; any null check is left to the
            // caller, as Get does.
            return new GetResult { Instance = source.Instance, Status = new Status.Data() };
        }
        /// <summary>
        /// Supports one-dimensional access: zero subscripts return the whole variable, one
        /// subscript returns an element, and more report ArgCountMismatch.
        /// </summary>
        public static GetResult GetValue(Exp.Variable source, Instance subscripts)
        {
            GetResult result = new GetResult();
            int index;
            ConvertIntListResult list;

            // The zero-subscript test comes before the array test, so a Get with no subscripts on
            // an array returns the array itself.
            if (subscripts.Count == 0)
            {
                result = GetValue(source);
            }
            else if (!source.Instance.IsArray)
            {
                // A subscript on a scalar variable is reported with the variable's name.
                result.Status = new Status.Data(Status.Code.NotAnArray, new Status.Field("Name", source.Name));
            }
            else if (subscripts.Count != 1)
            {
                result.Status = new Status.Data(Status.Code.ArgCountMismatch, new Status.Field("Name", source.Name), new Status.Field("Required", 1), new Status.Field("Count", subscripts.Count));
            }
            else
            {
                // Every subscript must be a number; Reals are truncated toward zero, so 2.9
                // selects element 2.
                list = ToIntegerList(subscripts);
                if (list.Status.IsError)
                {
                    result.Status = list.Status;
                }
                else
                {
                    // Casting to int and comparing back with the long catches subscripts outside
                    // the int range, such as 5000000000, so they are reported as BadSubscript
                    // instead of landing on some other index.
                    index = (int)list.IntegerList[0];
                    if (index == list.IntegerList[0] && source.Instance.IsValidSubscript(index))
                    {
                        result.Status = new Status.Data();
                        result.Instance = source.Instance[index];
                    }
                    else
                    {
                        // Max reports the largest valid index, Count - 1; the long value binds to
                        // the double Field overload.
                        result.Status = new Status.Data(Status.Code.BadSubscript, new Status.Field("Max", source.Instance.Count - 1), new Status.Field("Value", list.IntegerList[0]));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Converts each subscript value to a long in order, stopping at the first one that is not
        /// a number and reporting SubscriptTypeMismatch.
        /// </summary>
        public static ConvertIntListResult ToIntegerList(Instance Values)
        {
            ConvertIntListResult result = new ConvertIntListResult();
            int index, errIndex;
            result.IntegerList = new IntegerList();
            index = 0;
            errIndex = -1;
            while (index < Values.Count && errIndex == -1)
            {
                if (Values[index].IsNumber)
                {
                    // ToInteger returns long, so this call binds to ArrayList.Add(object) and
                    // stores a boxed long, which the IntegerList indexer reads back.
                    result.IntegerList.Add(Values[index].ToInteger());
                }
                else
                {
                    errIndex = index;
                }
                index++;
            }
            if (errIndex != -1)
            {
                result.Status = new Status.Data(Status.Code.SubscriptTypeMismatch,
                    new Status.Field("Required Type", Status.Type.Name, "Integer"),
                    new Status.Field("Actual Type", Status.Type.Name, Values[0].TypeName()));
            }
            else
            {
                result.Status = new Status.Data();
            }
            return result;
        }
        /// <summary>
        /// Pair returned by GetValue; Instance stays null when Status is an error.
        /// </summary>
        public class GetResult
        {
            public Instance Instance;
            public Status.Data Status;

        }
        /// <summary>
        /// Pair returned by ToIntegerList; the list holds the values converted before any failure.
        /// </summary>
        public class ConvertIntListResult
        {
            public IntegerList IntegerList;
            public Status.Data Status;
        }

        /// <summary>
        /// List of IExpression objects (Functions, Operators, Control, Terminal)
        /// </summary>
        public class ExpressionList : IExpression
        {
            /// <summary>
            /// Items are IExpression references or null placeholders.
            /// </summary>
            private ArrayList items;
            public ExpressionList()
            {
                items = new ArrayList();
            }
            /// <summary>
            /// Pre-fills Size null slots so fixed-arity operators can set slots 0 and 1 through the
            /// indexer, which cannot grow an ArrayList.
            /// </summary>
            public ExpressionList(int Size)
            {
                items = new ArrayList();
                for (int i = 0; i < Size; i++)
                    items.Add(null);
            }
            /// <summary>
            /// Returns itself, so when a list is used as an expression each item becomes a
            /// sub-expression evaluated into its own slot of Values.
            /// </summary>
            public ExpressionList SubExpressions
            {
                get { return this; }
            }

            public Status.Data Initialize(ScopeEnviron Environ, Instance Values)
            {
                return new Status.Data();
            }
            public EvaluateResult Evaluate(int EvaluateCount, ScopeEnviron Environ, Instance Values)
            {
                // Returns the array Instance of already-computed item values as the list's result,
                // so a list evaluates to the values of its items in order.
                return new EvaluateResult(Values);
            }
            public ConfirmResult Confirm(ScopeEnviron Environ, Instance Values, Instance EvaluatedValue)
            {
                return new ConfirmResult();
            }
            public int Add(IExpression item)
            {
                return items.Add(item);
            }
            public int IndexOf(IExpression item)
            {
                return items.IndexOf(item);
            }
            public void Remove(IExpression Item)
            {
                items.Remove(Item);
            }
            public void RemoveAt(int Index)
            {
                items.RemoveAt(Index);
            }
            public IExpression this[int Index]
            {
                get
                {
                    return items[Index] as IExpression;
                }
                set
                {
                    items[Index] = value;
                }
            }
            public void Clear()
            {
                items.Clear();
            }
            public int Count
            {
                get { return items.Count; }
            }
            /// <summary>
            /// Inserts references to the other list's items, not copies, so both lists then hold
            /// the same expression objects.
            /// </summary>
            public void InsertRange(int index, ExpressionList list)
            {
                this.items.InsertRange(index, list.items);
            }
            public void Insert(int Index, IExpression Item)
            {
                items.Insert(Index, Item);
            }
        }

        /// <summary>
        /// Contract that Interpeter.Execute drives: SubExpressions are evaluated first, one child
        /// record per slot; Initialize runs once per record; Evaluate receives the filled Values
        /// and may return, defer, pause or wait; Confirm runs after a deferred expression has
        /// produced a value.
        /// </summary>
        public interface IExpression
        {
            ExpressionList SubExpressions { get; }
            Status.Data Initialize(ScopeEnviron Environ, Instance Values);
            EvaluateResult Evaluate(int EvaluateCount, ScopeEnviron Environ, Instance Values);
            ConfirmResult Confirm(ScopeEnviron Environ, Instance Values, Instance EvaluatedValue);
        }

        /// <summary>
        /// Results of Evaluate. Either a value or a deferral (call to a method)
        /// </summary>
        public class EvaluateResult
        {
            /// <summary>
            /// Indicator that IExpression returned a value or is requesting a different IExpression to be call for it value
            /// </summary>
            public EvaluateAction Action;
            /// <summary>
            /// The expression that the current expression is deffered to for evaluation (not set if Action = Returned).
            /// </summary>
            public IExpression DeferExpression;
            /// <summary>
            /// The variable scope of the DeferExpression (not set if Action = Returned).
            /// </summary>
            public ScopeEnviron DeferEnviron;
            /// <summary>
            /// Result of Evaluate
            /// </summary>

            public Instance Value;
            /// <summary>
            /// Any runtine errors that were encountered or continuation status.
            /// </summary>
            public Status.Data Status;

            /// <summary>
            /// Return the new value as the result
            /// </summary>
            /// <param name="value">New value</param>
            public EvaluateResult(Instance value)
            {
                // A successful value result with an Ok status.
                Action = EvaluateAction.Returned;
                this.Value = value;
                this.Status = new Status.Data();
            }
            /// <summary>
            /// Used for Pause or Wait: the value is an empty Instance and the status Ok, so Execute
            /// leaves the record in the Evaluate state and calls Evaluate again on the next step.
            /// </summary>
            public EvaluateResult(EvaluateAction action)
            {
                this.Action = action;
                this.Value = new Instance();
                this.Status = new Status.Data();
            }
            /// <summary>
            /// Error result: Action stays Returned, but Execute reads the non-Ok status first and
            /// never stores the empty value.
            /// </summary>
            public EvaluateResult(Exp.Status.Code code, params Status.Field[] fields)
            {
                this.Action = EvaluateAction.Returned;
                this.Value = new Instance();
                this.Status = new Status.Data(code, fields);
            }
            public EvaluateResult(Exp.Status.Data status)
            {
                this.Action = EvaluateAction.Returned;
                this.Value = new Instance();
                this.Status = status;
            }

            /// <summary>
            /// Lets Get return a found value together with the status from GetValue; when that
            /// status is an error the value may be null.
            /// </summary>
            public EvaluateResult(Instance value, Exp.Status.Data status)
            {
                this.Action = EvaluateAction.Returned;
                this.Value = value;
                this.Status = status;
            }
            /// <summary>
            /// Defer evaluation to another call and remember the caller's environment
            /// </summary>
            /// <param name="deferExpression">Expression to execute (typically an instance or call)</param>
            /// <param name="deferEnviron">New scope</param>
            public EvaluateResult(IExpression deferExpression, ScopeEnviron deferEnviron)
            {
                // Execute pushes a new record for DeferExpression in DeferEnviron; when that
                // record completes its value becomes this record's ReturnValue and Confirm runs.
                Action = EvaluateAction.Defer;
                Value = new Instance();
                Status = new Status.Data();
                DeferExpression = deferExpression;
                DeferEnviron = deferEnviron;
            }
            /// <summary>
            /// Ok result carrying an empty Instance rather than null, so Execute accepts it as a
            /// value.
            /// </summary>
            public EvaluateResult()
            {
                this.Action = EvaluateAction.Returned;
                Value = new Instance();
                Status = new Status.Data(Exp.Status.Code.Ok);
            }
        }

        /// <summary>
        /// Resultts of Confirm. Reevaluate and Status.
        /// </summary>
        public class ConfirmResult
        {
            /// <summary>
            /// Indicator to reevaluate IExpression
            /// </summary>
            public Boolean Reevaluate;
            /// <summary>
            /// Any runtine errors that were encountered.
            /// </summary>
            public Status.Data Status;

            /// <summary>
            /// Confirm agrees with the return value
            /// </summary>
            public ConfirmResult()
            {
                // No reevaluation and an Ok status: the record proceeds to Complete.
                Reevaluate = false;
                Status = new Status.Data();
            }
            /// <summary>
            /// Confirm decides reevaluation is neccessary
            /// </summary>
            /// <param name="Reevaluate"></param>
            public ConfirmResult(Boolean Reevaluate)
            {
                // True makes Execute clear every sub-value and the return value, so the whole
                // expression runs again from its sub-expressions.
                this.Reevaluate = Reevaluate;
                Status = new Status.Data();
            }
        }
        /// <summary>
        /// Values are explicit; None is -1 and the real types start at 1.
        /// </summary>
        public enum BaseType
        {
            None = -1,
            Integer = 1,
            Real = 2,
            Boolean = 3,
            String = 4,
            Character = 5
        }

        /// <summary>
        /// User-defined callable. IComparable is required because MethodList sorts its entries
        /// after each Add.
        /// </summary>
        public interface IMethod : IExpression, IComparable
        {
            string Name { get; set; }
            ParameterList Parameters { get; }
            /// <summary>
            /// None marks a method that returns nothing; Call rejects such a method where a value
            /// is required.
            /// </summary>
            BaseType ReturnType { get; }
        }

        public enum EvaluateAction
        {
            /// <summary>
            /// Execute reports the Pause status; the record stays in Evaluate and is asked again on
            /// the next step.
            /// </summary>
            Pause,
            /// <summary>
            /// The record waits for a deferred expression and then confirms.
            /// </summary>
            Defer,
            Returned,
            /// <summary>
            /// Execute reports WaitInput; as with Pause, the record stays in Evaluate for the next
            /// step.
            /// </summary>
            Wait
        }
        /// <summary>
        /// Progress of one expression being evaluated: its scope, the sub-values computed so far,
        /// its own result, and where that result goes in the parent record.
        /// </summary>
        public class ActivationRecord
        {
            public ScopeEnviron Environ;
            public IExpression Expression;

            /// <summary>
            /// Null until Evaluate returns a value or a deferred child completes; a non-null value
            /// moves the record on to Confirm or Complete.
            /// </summary>
            public Instance ReturnValue;
            /// <summary>
            /// One slot per sub-expression; a null slot still needs its child evaluated.
            /// </summary>
            public Instance Values;
            /// <summary>
            /// Slot in the parent's Values that this record fills, or -1 to make its value the
            /// parent's ReturnValue.
            /// </summary>
            public int TargetIndex;
            /// <summary>
            /// Set by the Initialize step so Initialize runs once for the record, even across a
            /// Reevaluate.
            /// </summary>
            public bool Initialized;
            /// <summary>
            /// Set when Evaluate defers; it routes the record through Confirm once the deferred
            /// value arrives.
            /// </summary>
            public bool NeedsConfirm;
            /// <summary>
            /// Number of Evaluate calls so far, passed to each call so an expression can tell a
            /// repeat after Pause or Wait from its first call; a Reevaluate does not reset it.
            /// </summary>
            public int EvaluateCount;

            public ActivationRecord(ScopeEnviron environ, IExpression expression, int target)
            {
                Environ = environ;
                Expression = expression;
                TargetIndex = target;
                // With zero sub-expressions this builds a scalar with no slots, so HasNull is
                // false and the record goes straight from Initialize to Evaluate.
                Values = new Instance(expression.SubExpressions.Count, BaseType.None);
                // add filler for each expression, just to make sure the length is right;
                for (int i = 0; i < expression.SubExpressions.Count; i++)
                {
                    // Replaces the element Instances made by the array constructor with null,
                    // because null is what marks a slot as not yet computed.
                    Values[i] = null;
                }
                Initialized = false;
                NeedsConfirm = false;
                EvaluateCount = 0;
            }
            public bool HasNull()
            {
                return NextNull() != -1;
            }
            /// <summary>
            /// Returns the lowest unfilled slot, so sub-expressions are evaluated left to right; -1
            /// when all slots are filled.
            /// </summary>
            public int NextNull()
            {
                int index = 0;
                int value = -1;
                while (value == -1 && index < Values.Count)
                {
                    if (Values[index] == null)
                    {
                        value = index;
                    }
                    index++;
                }
                return value;
            }
            public ActivationState State
            {
                get
                {
                    // Order matters: a record initializes, then fills its slots, then evaluates; a
                    // value present with NeedsConfirm still set means a deferred expression has
                    // returned and Confirm must run before Complete.
                    if (!Initialized)
                    {
                        return ActivationState.Initialize;
                    }
                    else if (HasNull())
                    {
                        return ActivationState.Working;
                    }
                    else if (ReturnValue == null)
                    {
                        return ActivationState.Evaluate;
                    }
                    else if (NeedsConfirm)
                    {
                        return ActivationState.Confirm;
                    }
                    return ActivationState.Complete;
                }
            }
        }
        /// <summary>
        /// Last-in, first-out holder of activation records; the top record is the one Execute
        /// advances.
        /// </summary>
        public class ActivationRecStack
        {
            public void Push(ActivationRecord Record)
            {
                stack.Push(Record);
            }
            public ActivationRecord Pop()
            {
                // Throws InvalidOperationException on an empty stack, unlike Peek.
                return (ActivationRecord)stack.Pop();
            }
            public int Count
            {
                get { return stack.Count; }
            }
            public ActivationRecord Peek()
            {
                // Returns null on an empty stack instead of throwing, which the Interpeter
                // properties rely on.
                if (stack.Count == 0)
                    return null;
                else
                    return (ActivationRecord)stack.Peek();
            }
            public void Clear()
            {
                stack.Clear();
            }
            /// <summary>
            /// Pops until at most newCount records remain; Stop passes 1 to keep only the bottom
            /// record.
            /// </summary>
            public void ClearUntilCount(int newCount)
            {
                while (stack.Count > newCount)
                {
                    if (stack.Count < 0)
                    {
                        break;
                    }
                    stack.Pop();
                }
            }
            private Stack stack = new Stack();
        }
        public enum ActivationState
        {
            None = -1,
            Initialize = 1,
            Working,
            Evaluate,
            Confirm,
            Complete
        }
        /// <summary>
        /// Runs RootExpression one small step per Execute call, keeping evaluation state on an
        /// explicit record stack instead of the C# call stack, so a caller can pause, supply input
        /// or stop between any two steps.
        /// </summary>
        public class Interpeter
        {
            private ActivationRecStack activateStack;
            /// <summary>
            /// True from Start until the run completes, fails, or is stopped or reset.
            /// </summary>
            private bool running;

            public Interpeter()
            {
                activateStack = new ActivationRecStack();
                running = false;
            }
            /// <summary>
            /// Must be set before Start, which builds the first record from it.
            /// </summary>
            public IExpression RootExpression;



            public void Reset()
            {
                // Drops every record; unlike Stop, nothing is kept for inspection.
                activateStack.Clear();
                running = false;
            }
            public bool IsRunning
            {
                get { return running; }
            }
            public int StackSize
            {
                get
                {
                    return activateStack.Count;
                }
            }
            public IExpression CurrentExpression
            {
                get
                {
                    // The top record is the expression that the next Execute step will work on.
                    ActivationRecord record = activateStack.Peek();
                    if (record != null)
                    {
                        return record.Expression;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// None whenever the interpreter is not running, even if records remain after Stop.
            /// </summary>
            public ActivationState CurrentState
            {
                get
                {
                    ActivationRecord record = activateStack.Peek();
                    if (record != null && running)
                    {
                        return record.State;
                    }
                    return ActivationState.None;
                }
            }
            /// <summary>
            /// Resolved from the scope of the top record, so a stream declared in an active call's
            /// scope is found before an outer one.
            /// </summary>
            public Exp.Stream GetStream(string name)
            {
                ActivationRecord record = activateStack.Peek();
                if (record != null)
                {
                    return record.Environ.Stream(name);
                }
                return null;
            }
            /// <summary>
            /// With no record a new empty VirtualCallStack is returned; otherwise it is the nearest
            /// call stack of the top record's scope, which can be null.
            /// </summary>
            public VirtualCallStack VirtualCallStack
            {
                get
                {
                    ActivationRecord record = activateStack.Peek();
                    if (record != null)
                    {
                        return record.Environ.CallStack;
                    }
                    return new VirtualCallStack();
                }
            }

            /// <summary>
            /// Prepares a fresh run: ensures global has a call stack, creates a child scope for the
            /// main body, resets the call stack to one entry named name, and replaces any earlier
            /// records with one root record whose value has no parent slot.
            /// </summary>
            public void Start(ScopeEnviron global, string name)
            {
                if (global.LocalCallStack == null)
                {
                    global.LocalCallStack = new VirtualCallStack();
                }
                ActivationRecord record;
                ScopeEnviron environ = new ScopeEnviron(global);
                // environ has no LocalCallStack of its own, so CallStack here is the global one;
                // clearing it drops entries left from an earlier run.
                environ.CallStack.Clear();
                // The entry refers to environ.LocalVariables itself, so variables declared later
                // in the main scope are visible through it.
                environ.CallStack.Push(new VirtualCall(name, environ.LocalVariables));

                // Target -1 marks the root; its value stays on the record when the run finishes.
                record = new ActivationRecord(environ, RootExpression, -1);

                // Records from a previous run are discarded before the new root is pushed.
                activateStack.Clear();
                activateStack.Push(record);
                running = true;
            }
            /// <summary>
            /// Stops and discards every record except the bottom one; the next Execute returns
            /// Complete because CurrentState is then None.
            /// </summary>
            public void Stop()
            {
                running = false;
                activateStack.ClearUntilCount(1);
            }
            /// <summary>
            /// Performs one state transition for the top record and returns its status. Ok means
            /// another step is due; any negative code, or Complete, clears running, while Pause and
            /// WaitInput leave it set so the next call resumes.
            /// </summary>
            public Status.Data Execute()
            {
                Status.Data result = new Status.Data();
                ActivationRecord current, next;
                int index;
                EvaluateResult evalResult;
                ConfirmResult confirmResult;

                // State is read before acting, and Execute does only the work for that one state.
                ActivationState state = CurrentState;
                current = activateStack.Peek();
                switch (state)
                {
                    // Not running or no record: there is nothing left to do.
                    case ActivationState.None:
                        result = new Status.Data(Status.Code.Complete);
                        break;
                    case ActivationState.Initialize:
                        // Runs once per record; a failing status still marks the record
                        // initialized, and the run stops at the error check at the end.
                        result = current.Expression.Initialize(current.Environ, current.Values);
                        current.Initialized = true;
                        break;
                    case ActivationState.Working:
                        // Pushes a child for the lowest empty slot; the child shares the parent's
                        // scope and writes its value into that slot when it completes.
                        index = current.NextNull();
                        activateStack.Push(new ActivationRecord(current.Environ, current.Expression.SubExpressions[index], index));
                        result = new Status.Data(Status.Code.Ok);
                        break;
                    case ActivationState.Evaluate:
                        // The count passed is the number of earlier Evaluate calls for this
                        // record, so the first call receives 0.
                        evalResult = current.Expression.Evaluate(current.EvaluateCount, current.Environ, current.Values);
                        current.EvaluateCount++;
                        if (evalResult.Status.Code == Status.Code.Ok)
                        {
                            switch (evalResult.Action)
                            {
                                // NeedsConfirm is set before the push so that, when the deferred
                                // record's value arrives as this record's ReturnValue, State moves
                                // to Confirm and not straight to Complete. Target -1 routes that
                                // value to ReturnValue.
                                case EvaluateAction.Defer:
                                    current.NeedsConfirm = true;
                                    activateStack.Push(new ActivationRecord(evalResult.DeferEnviron, evalResult.DeferExpression, -1));
                                    break;
                                case EvaluateAction.Returned:
                                    current.NeedsConfirm = false;
                                    // A Returned result with a null Value is turned into a Runtime
                                    // error, which ends the run.
                                    if (evalResult.Value == null)
                                    {
                                        evalResult.Status = new Status.Data(Status.Code.Runtime, new Status.Field("Text", "Missing expression result: " + current.Expression.ToString()));
                                        result = evalResult.Status;
                                    }
                                    else
                                    {
                                        // Setting the value moves this record to Complete on the
                                        // next step, unless NeedsConfirm is set.
                                        current.ReturnValue = evalResult.Value;
                                    }
                                    break;
                                // ReturnValue stays null, so the next Execute calls Evaluate again
                                // with a higher count.
                                case EvaluateAction.Pause:
                                    result = new Status.Data(Status.Code.Pause);
                                    break;
                                // Same as Pause, but the status tells the caller that input is
                                // expected before resuming.
                                case EvaluateAction.Wait:
                                    result = new Status.Data(Status.Code.WaitInput);
                                    break;
                            }
                        }
                        else
                        {
                            // An error from Evaluate is passed out as is; the record stays on the
                            // stack and running is cleared below.
                            result = evalResult.Status;
                        }
                        break;
                    case ActivationState.Confirm:
                        // Call.Confirm uses this step to pop its virtual call entry after the
                        // method body has returned.
                        confirmResult = current.Expression.Confirm(current.Environ, current.Values, current.ReturnValue);
                        current.NeedsConfirm = false;
                        // Clearing every slot and the return value sends the record back to
                        // Working; Initialized stays true, so Initialize is not repeated.
                        if (confirmResult.Reevaluate)
                        {
                            for (index = 0; index < current.Values.Count; index++)
                                current.Values[index] = null;
                            current.ReturnValue = null;
                        }
                        // A Confirm error ends the run through the check below.
                        result = confirmResult.Status;
                        break;
                    default:
                        // The bottom record completing means the whole program has finished; its
                        // ReturnValue stays on the record.
                        if (activateStack.Count <= 1)
                        {
                            running = false;
                            result = new Status.Data(Status.Code.Complete);
                        }
                        else
                        {
                            // A child completed: pop it and deliver its value to the parent. With
                            // Add(Get x, 2), the Get child has TargetIndex 0 and fills Values[0]
                            // of the Add record, while a deferred method body has -1 and becomes
                            // the Call record's ReturnValue.
                            activateStack.Pop();
                            next = activateStack.Peek();
                            if (current.TargetIndex == -1)
                            {
                                next.ReturnValue = current.ReturnValue;
                            }
                            else
                            {
                                next.Values[current.TargetIndex] = current.ReturnValue;
                            }
                        }
                        break;
                }
                // Incomplete (-1) also stops the run here, because IsError treats every negative
                // code as an error.
                if (result.IsError || result.Code == Status.Code.Complete)
                {
                    running = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Base implementation of standard library functions
        /// </summary>
        public abstract class Func : IExpression
        {
            /// <summary>
            /// Identifies which library function this is.
            /// </summary>
            public abstract ID ID { get; }
            /// <summary>
            /// The argument expressions, evaluated into Values before Evaluate runs.
            /// </summary>
            private ExpressionList subs;

            /// <summary>
            /// Returns an Ok result holding an empty Instance rather than null, so Execute accepts
            /// it as a value.
            /// </summary>
            public virtual EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                return new EvaluateResult();
            }

            public Func()
            {
                subs = new ExpressionList();
            }
            /// <summary>
            /// Copies the argument references into a new list, so later changes to the Arguments
            /// list itself do not affect this function, while the expression objects stay shared.
            /// </summary>
            public Func(ExpressionList Arguments)
            {
                subs = new ExpressionList();
                for (int i = 0; i < Arguments.Count; i++)
                    subs.Add(Arguments[i]);
            }
            public ExpressionList SubExpressions
            {
                get { return subs; }
            }
            public Status.Data Initialize(ScopeEnviron environ, Instance values)
            {
                return new Status.Data();
            }
            /// <summary>
            /// Call overrides this to pop its virtual call entry.
            /// </summary>
            public virtual ConfirmResult Confirm(ScopeEnviron environ, Instance values, Instance EvaluatedValue)
            {
                return new ConfirmResult();
            }
            /// <summary>
            /// Same list as SubExpressions under a function-oriented name.
            /// </summary>
            public ExpressionList Arguments
            {
                get { return SubExpressions; }
            }
        }

        #region Standard Library Functions

        /// <summary>
        /// Standard Library Function: Char
        /// </summary>
        public class Char : Func
        {
            public Char(ExpressionList Arguments) : base(Arguments) { }
            public Char() : base() { }
            public override ID ID
            {
                get { return ID.Char; }
            }
            /// <summary>
            /// Returns the one-character String at a zero-based position: Char("hello", 1) gives
            /// "e". A Real position such as 1.9 is truncated to 1, and a position outside
            /// 0..Length-1 is IllegalValue.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // values holds the already-evaluated arguments, one element per argument
                    // expression.
                    if (values.Count != 2)
                    {
                        result = new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Char"),
                            new Status.Field("Required", 2),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsString)
                    {
                        result = new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Char"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "String"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else if (!(values[1].IsNumber))
                    {
                        result = new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Char"),
                            new Status.Field("Number", 2),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        string text = values[0].ToString();
                        // ToInteger truncates toward zero, so -0.5 becomes 0 and passes the range
                        // check.
                        long index = values[1].ToInteger();
                        if (index < 0 || index >= text.Length)
                        {
                            result = result = new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Name", "Char"),
                                new Status.Field("Value", index));
                        }
                        else
                        {
                            // After the range check the position fits in int and Substring stays
                            // within the text.
                            result = new EvaluateResult(new Instance(text.Substring((int)index, 1)));
                        }
                    }
                }
                catch (OverflowException)
                {
                    // Overflow is reported with the argument texts; any other exception becomes a
                    // Runtime status carrying its message.
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Char(" + values[0].ToString() + ", " + values[1].ToString() + ")"));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
                return result;
            }
        } // end of Char class

        /// <summary>
        /// Library function returning a string's length as an Integer.
        /// </summary>
        public class Len : Func
        {
            public Len(ExpressionList Arguments) : base(Arguments) { }

            public Len() : base() { }
            public override ID ID
            {
                get { return ID.Len; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Len"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsString)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Len"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "String"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        // Length counts UTF-16 code units, so a character outside the Basic
                        // Multilingual Plane counts as 2.
                        return new EvaluateResult(new Instance((long)values[0].ToString().Length));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Len(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function returning the constant pi as a Real; it takes no arguments.
        /// </summary>
        public class Pi : Func
        {
            public Pi(ExpressionList Arguments) : base(Arguments) { }
            public Pi() : base() { }
            public override ID ID
            {
                get { return ID.Pi; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    // Any argument count above zero is reported, naming the function "PI".
                    if (values.Count > 0)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "PI"),
                            new Status.Field("Required", 0),
                            new Status.Field("Count", values.Count));
                    }
                    else
                    {
                        return new EvaluateResult(new Instance(Math.PI));
                    }
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }
        /// <summary>
        /// Library function returning a String holding a single line feed; its ID is LF.
        /// </summary>
        public class NewLine : Func
        {
            public NewLine(ExpressionList Arguments) : base(Arguments) { }
            public NewLine() : base() { }
            public override ID ID
            {
                get { return ID.LF; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count > 0)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "LF"),
                            new Status.Field("Required", 0),
                            new Status.Field("Count", values.Count));
                    }
                    else
                    {
                        return new EvaluateResult(new Instance("\n"));
                    }
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }
        /// <summary>
        /// Library function for the sine of an angle in radians; Integer arguments are read as
        /// Real, and the result is always Real.
        /// </summary>
        public class Sin : Func
        {
            public Sin(ExpressionList Arguments) : base(Arguments) { }
            public override ID ID { get { return ID.Sin; } }
            public Sin() : base() { }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Sin"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Sin"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        return new EvaluateResult(new Instance(Math.Sin(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Sin(" + values[0].ToString() + ")"));

                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }
        /// <summary>
        /// Library function for the cosine of an angle in radians; the result is always Real.
        /// </summary>
        public class Cos : Func
        {
            public Cos(ExpressionList Arguments) : base(Arguments) { }
            public Cos() : base() { }
            public override ID ID
            {
                get { return ID.Cos; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Cos"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Cos"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        return new EvaluateResult(new Instance(Math.Cos(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Cos(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }
        /// <summary>
        /// Library function for the tangent of an angle in radians; the result is always Real.
        /// </summary>
        public class Tan : Func
        {
            public Tan(ExpressionList Arguments) : base(Arguments) { }
            public Tan() : base() { }
            public override ID ID
            {
                get { return ID.Tan; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Tan"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Tan"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        return new EvaluateResult(new Instance(Math.Tan(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Tan(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }
        /// <summary>
        /// Library function for the arcsine, in radians.
        /// </summary>
        public class ArcSin : Func
        {
            public ArcSin(ExpressionList Arguments) : base(Arguments) { }
            public ArcSin() : base() { }
            public override ID ID
            {
                get { return ID.ArcSin; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "ArcSin"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "ArcSin"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        // Outside -1..1 Math.Asin gives NaN, and the resulting Instance has
                        // IsOverflow set.
                        return new EvaluateResult(new Instance(Math.Asin(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "ArcSin(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function for the arccosine, in radians.
        /// </summary>
        public class ArcCos : Func
        {
            public ArcCos(ExpressionList Arguments) : base(Arguments) { }
            public ArcCos() : base() { }
            public override ID ID
            {
                get { return ID.ArcCos; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "ArcCos"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "ArcCos"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        // Outside -1..1 Math.Acos gives NaN, and the resulting Instance has
                        // IsOverflow set.
                        return new EvaluateResult(new Instance(Math.Acos(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "ArcCos(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function for the arctangent, in radians; any finite input gives a result between
        /// -pi/2 and pi/2.
        /// </summary>
        public class ArcTan : Func
        {
            public ArcTan(ExpressionList Arguments) : base(Arguments) { }
            public ArcTan() : base() { }
            public override ID ID
            {
                get { return ID.ArcTan; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "ArcTan"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "ArcTan"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        return new EvaluateResult(new Instance(Math.Atan(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "ArcTan(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function that drops the fractional part of a number and returns an Integer.
        /// </summary>
        public class Int : Func
        {
            public Int(ExpressionList Arguments) : base(Arguments) { }
            public Int() : base() { }
            public override ID ID
            {
                get { return ID.Int; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Int"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Int"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        // The checked cast truncates toward zero, so Int(-2.7) gives -2, and it
                        // throws OverflowException beyond the long range or for NaN, which the
                        // catch reports as Overflow.
                        return new EvaluateResult(new Instance(checked((long)values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Int(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function for the absolute value; the result is a Real even for an Integer
        /// argument.
        /// </summary>
        public class Abs : Func
        {
            public Abs(ExpressionList Arguments) : base(Arguments) { }
            public Abs() : base() { }
            public override ID ID
            {
                get { return ID.Abs; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Abs"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Abs"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        return new EvaluateResult(new Instance(Math.Abs(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Abs(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        public class Random : Func
        {
            /// <summary>
            /// One generator shared by every Random expression, so successive calls continue the
            /// same sequence.
            /// </summary>
            private static System.Random randomNumber = new System.Random();
            protected int getRandom(long max)
            {
                // System.Random.Next(max) returns 0 to max - 1; the range check in Evaluate keeps
                // max within 1..Int32.MaxValue, so the cast to int fits.
                return randomNumber.Next((int)max);
            }
            public Random(ExpressionList Arguments) : base(Arguments) { }
            public Random() : base() { }
            public override ID ID
            {
                get { return ID.Random; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Random"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Random"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Integer"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else if (!values[0].IsWithinRange(1, Int32.MaxValue))
                    {
                        // Zero, negatives and values above Int32.MaxValue are rejected; a Real
                        // such as 2.5 passes and is truncated below, so Random(2.5) draws 0 or 1.
                        return new EvaluateResult(Status.Code.IllegalValue,
                            new Status.Field("Name", "Random"),
                            new Status.Field("Value", values[0].ToString()));
                    }
                    else
                    {
                        long max = (long)values[0].ToInteger();
                        return new EvaluateResult(new Instance((long)getRandom(max)));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Random(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function returning the sign of a number as an Integer: -1, 0 or 1.
        /// </summary>
        public class Sgn : Func
        {
            public Sgn(ExpressionList Arguments) : base(Arguments) { }
            public Sgn() : base() { }
            public override ID ID
            {
                get { return ID.Sgn; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Sgn"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Sgn"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));

                    }
                    else
                    {
                        return new EvaluateResult(new Instance((long)Math.Sign(values[0].ToReal())));
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Sgn(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function for the natural logarithm.
        /// </summary>
        public class Log : Func
        {
            public Log(ExpressionList Arguments) : base(Arguments) { }
            public Log() : base() { }
            public override ID ID
            {
                get { return ID.Log; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Log"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Log"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        double value = values[0].ToReal();
                        // Only positive inputs are accepted; zero and negatives report
                        // IllegalValue with the value.
                        if (value > 0.0)
                        {
                            return new EvaluateResult(new Instance(Math.Log(value)));
                        }
                        else
                        {
                            return new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Name", "Log"),
                                new Status.Field("Value", value));
                        }
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Log(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function for the base-10 logarithm.
        /// </summary>
        public class Log10 : Func
        {
            public Log10(ExpressionList Arguments) : base(Arguments) { }
            public Log10() : base() { }
            public override ID ID
            {
                get { return ID.Log10; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    if (values.Count != 1)
                    {
                        result = new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Log10"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        result = new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Log10"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        double value = values[0].ToReal();
                        // Only positive inputs are accepted: Log10(1000) gives 3, and Log10(0)
                        // reports IllegalValue.
                        if (value > 0.0)
                        {
                            result = new EvaluateResult(new Instance(Math.Log10(value)));
                        }
                        else
                        {
                            result = result = new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Name", "Log10"),
                                new Status.Field("Value", value));
                        }
                    }
                }
                catch (OverflowException)
                {
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Log10(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Library function for the square root.
        /// </summary>
        public class Sqrt : Func
        {
            public Sqrt(ExpressionList Arguments) : base(Arguments) { }
            public Sqrt() : base() { }
            public override ID ID
            {
                get { return ID.Sqrt; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "Sqrt"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "Sqrt"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        double value = values[0].ToReal();
                        // Zero is allowed and gives 0; negatives report IllegalValue.
                        if (value >= 0.0)
                        {
                            return new EvaluateResult(new Instance(Math.Sqrt(value)));
                        }
                        else
                        {
                            return new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Name", "Sqrt"),
                                new Status.Field("Value", value));
                        }
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "Sqrt(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function turning any value into String text.
        /// </summary>
        public class ToStringFn : Func
        {
            public ToStringFn(ExpressionList Arguments) : base(Arguments) { }

            public override ID ID
            {
                get { return ID.ToString; }
            }
            public ToStringFn() : base() { }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                if (values.Count != 1)
                {
                    result = new EvaluateResult(Status.Code.ArgCountMismatch,
                        new Status.Field("Name", "ToString"),
                        new Status.Field("Required", 1),
                        new Status.Field("Count", values.Count));
                }
                else
                {
                    // Any argument type is accepted: a number gives its stored text, a Boolean
                    // "true" or "false", an array "[...]".
                    result = new EvaluateResult(new Instance(values[0].ToString(), BaseType.String));
                }
                return result;
            }
        }

        /// <summary>
        /// Library function parsing String text into a Real.
        /// </summary>
        public class ToReal : Func
        {
            public ToReal(ExpressionList Arguments) : base(Arguments) { }
            public ToReal() : base() { }
            public override ID ID
            {
                get { return ID.ToReal; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                if (values.Count != 1)
                {
                    result = new EvaluateResult(Status.Code.ArgCountMismatch,
                        new Status.Field("Name", "ToReal"),
                        new Status.Field("Required", 1),
                        new Status.Field("Count", values.Count));
                }
                else if (values[0].Type != BaseType.String)
                {
                    // Only the String type qualifies; a Character value is rejected here even
                    // though IsString would accept it.
                    result = new EvaluateResult(Status.Code.ArgTypeMismatch,
                        new Status.Field("Name", "ToReal"),
                        new Status.Field("Number", 1),
                        new Status.Field("Required Type", Status.Type.Name, "String"),
                        new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                }
                else if (values[0].CanConvertReal())
                {
                    // The text passed the plain-decimal scan, so "3.5" converts, while "1e3" falls
                    // through to IllegalValue.
                    result = new EvaluateResult(new Instance(values[0].ToReal()));
                }
                else
                {
                    result = new EvaluateResult(Status.Code.IllegalValue,
                        new Status.Field("Name", "ToReal"),
                        new Status.Field("Value", values[0].ToString()));
                }
                return result;
            }
        }

        /// <summary>
        /// Library function parsing String text into an Integer.
        /// </summary>
        public class ToInteger : Func
        {
            public ToInteger(ExpressionList Arguments) : base(Arguments) { }
            public ToInteger() : base() { }
            public override ID ID
            {
                get { return ID.ToInteger; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                if (values.Count != 1)
                {
                    result = new EvaluateResult(Status.Code.ArgCountMismatch,
                        new Status.Field("Name", "ToInteger"),
                        new Status.Field("Required", 1),
                        new Status.Field("Count", values.Count));
                }
                else if (values[0].Type != BaseType.String)
                {
                    result = new EvaluateResult(Status.Code.ArgTypeMismatch,
                        new Status.Field("Name", "ToInteger"),
                        new Status.Field("Number", 1),
                        new Status.Field("Required Type", Status.Type.Name, "String"),
                        new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                }
                else if (values[0].CanConvertInteger())
                {
                    // Same scan as ToReal, so "3.7" is accepted and truncated to 3.
                    result = new EvaluateResult(new Instance(values[0].ToInteger()));
                }
                else
                {
                    result = new EvaluateResult(Status.Code.IllegalValue,
                        new Status.Field("Name", "ToInteger"),
                        new Status.Field("Value", values[0].ToString()));
                }
                return result;
            }
        }

        /// <summary>
        /// Library function turning a Unicode code point into a String.
        /// </summary>
        public class ToChar : Func
        {
            public ToChar(ExpressionList Arguments) : base(Arguments) { }
            public ToChar() : base() { }
            public override ID ID
            {
                get { return ID.ToChar; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "ToChar"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsNumber)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "ToChar"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Number"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else if (!(values[0].IsWithinRange(0, Int32.MaxValue)))
                    {
                        // Negatives and values beyond the int range are rejected before
                        // conversion.
                        return new EvaluateResult(Status.Code.IllegalValue,
                            new Status.Field("Name", "ToChar"),
                            new Status.Field("Value", values[0].ToString()));
                    }
                    else
                    {
                        long code = values[0].ToInteger();
                        // Code points 0 to 0x10FFFF are attempted; ConvertFromUtf32 throws for the
                        // surrogate range, which the general catch reports as Runtime. ToChar(65)
                        // gives "A".
                        if (code >= 0 && code <= 0x10FFFF)
                        {
                            // A code point above 0xFFFF yields a string of two UTF-16 units.
                            return new EvaluateResult(new Instance(char.ConvertFromUtf32((int)code)));
                        }
                        else
                        {
                            return new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Name", "ToChar"),
                                new Status.Field("Value", code)
                            );
                        }

                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "ToChar(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function returning the code point of a one-character String.
        /// </summary>
        public class ToCode : Func
        {
            public ToCode(ExpressionList Arguments) : base(Arguments) { }
            public ToCode() : base() { }
            public override ID ID
            {
                get { return ID.ToCode; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 1)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "ToCode"),
                            new Status.Field("Required", 1),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsString)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "ToCode"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "String"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else
                    {
                        string text = values[0].ToString();
                        // Exactly one UTF-16 unit is required, so a two-unit character is
                        // IllegalValue; a lone surrogate makes ConvertToUtf32 throw, which is
                        // reported as Runtime.
                        if (text.Length != 1)
                        {
                            return new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Name", "ToCode"),
                                new Status.Field("Value", text));
                        }
                        else
                        {
                            return new EvaluateResult(new Instance((long)char.ConvertToUtf32(text, 0)));
                        }
                    }
                }
                catch (OverflowException)
                {
                    return new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Function"),
                        new Status.Field("Text", "ToCode(" + values[0].ToString() + ")"));
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }

        /// <summary>
        /// Library function returning an array's element count as an Integer.
        /// </summary>
        public class Size : Func
        {
            public Size(ExpressionList Arguments) : base(Arguments) { }
            public Size() : base() { }
            public override ID ID
            {
                get { return ID.Size; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                if (values.Count != 1)
                {
                    result = new EvaluateResult(Status.Code.ArgCountMismatch,
                        new Status.Field("Name", "Size"),
                        new Status.Field("Required", 1),
                        new Status.Field("Count", values.Count));
                }
                else if (!values[0].IsArray)
                {
                    result = new EvaluateResult(Status.Code.ArgTypeMismatch,
                        new Status.Field("Name", "Size"),
                        new Status.Field("Number", 1),
                        new Status.Field("Required Type", Status.Type.Name, "Array"),
                        new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                }
                else
                {
                    // The declared size is returned, whether or not the elements have been
                    // assigned.
                    result = new EvaluateResult(new Instance((long)values[0].Count));
                }
                return result;
            }
        }
        /// <summary>
        /// Standard Library Function: Call
        /// </summary>
        public class Call : Func
        {
            /// <summary>
            /// Method name looked up through the scope chain each time Evaluate runs.
            /// </summary>
            public string Name;
            /// <summary>
            /// When false, a method whose ReturnType is None may be called.
            /// </summary>
            public Boolean ValueRequired;

            /// <summary>
            /// Leaves Name null and ValueRequired false.
            /// </summary>
            public Call(ExpressionList Arguments) : base(Arguments) { }
            public Call(string name, ExpressionList arguments) : base(arguments)
            {
                this.Name = name;
                this.ValueRequired = true;
            }
            public Call(string name, Boolean valueRequired, ExpressionList arguments) : base(arguments)
            {
                this.Name = name;
                this.ValueRequired = valueRequired;
            }

            public override ID ID
            {
                get { return ID.Call; }
            }
            public Call() : base() { }
            /// <summary>
            /// Does not run the method itself: it builds the callee scope and defers to the method,
            /// so Execute pushes the method body as a new record and later calls Confirm.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                IMethod method = environ.Method(Name);
                if (method == null)
                {
                    result = new EvaluateResult(Status.Code.MethodNotDefined,
                        new Status.Field("Name", Name));
                }
                else if ((method.ReturnType == BaseType.None) && ValueRequired)
                {
                    result = new EvaluateResult(Status.Code.FuncReturnsNoValue,
                        new Status.Field("Name", Name));
                }
                else
                {
                    // The parameterless constructor leaves Parent null; it is set just below to
                    // the declaring scope, so the body resolves outer names where the method was
                    // defined, not where it is called.
                    ScopeEnviron newEnviron = new ScopeEnviron();
                    // The evaluated arguments become the callee's External value in argument
                    // order.
                    newEnviron.External = values;
                    newEnviron.Parent = environ.MethodEnviron(Name);
                    // CallStack resolves up the parent chain to the nearest scope with a
                    // LocalCallStack, the global one after Start, so this push is shared with the
                    // caller's scope; Confirm pops it after the body returns.
                    newEnviron.CallStack.Push(new VirtualCall(method.Name, newEnviron.LocalVariables));
                    result = new EvaluateResult(method, newEnviron);
                }
                return result;
            }
            /// <summary>
            /// Runs once when the deferred body has produced its value. It pops through the
            /// caller's scope, which reaches the same shared stack, keeping the virtual stack in
            /// step with the record stack.
            /// </summary>
            public override ConfirmResult Confirm(ScopeEnviron environ, Instance values, Instance EvaluatedValue)
            {
                environ.CallStack.Pop();
                return new ConfirmResult();
            }
        } // end of Call class

        /// <summary>
        /// Outputs a real number in fixed format
        /// </summary>
        public class ToFixed : Func
        {
            public ToFixed(ExpressionList arguments) : base(arguments) { }
            public ToFixed() : base() { }
            public override ID ID
            {
                get { return ID.ToFixed; }
            }
            /// <summary>
            /// Formats a Real with the "F" standard format and NumberFormat: ToFixed(3.14159, 2)
            /// gives "3.14" and ToFixed(2.5, 3) gives "2.500". An Integer first argument is
            /// rejected, and digit counts below 1 are IllegalValue.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 2)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "ToFixed"),
                            new Status.Field("Required", 2),
                            new Status.Field("Count", values.Count));
                    }
                    else if (!values[0].IsReal)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "ToFixed"),
                            new Status.Field("Number", 1),
                            new Status.Field("Required Type", Status.Type.Name, "Real"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                    else if (!values[1].IsInteger)
                    {
                        return new EvaluateResult(Status.Code.ArgTypeMismatch,
                            new Status.Field("Name", "ToFixed"),
                            new Status.Field("Number", 2),
                            new Status.Field("Required Type", Status.Type.Name, "Integer"),
                            new Status.Field("Actual Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        double value = values[0].ToReal();
                        long digitCount = values[1].ToInteger();
                        if (digitCount >= 1 && digitCount <= Int32.MaxValue)
                        {
                            // The result is String text, not a Real.
                            return new EvaluateResult(new Instance(value.ToString("F" + digitCount.ToString(), Exp.NumberFormat)));
                        }
                        else
                        {
                            return new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Name", "ToFixed"),
                                new Status.Field("Value", digitCount));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception from formatting is reported as Runtime with its message.
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }
        /// <summary>
        /// Standard Library Function: EOF
        /// </summary>
        public class EOF : Func
        {
            public override ID ID { get { return ID.EOF; } }
            public EOF(ExpressionList Arguments) : base(Arguments) { }
            public EOF() : base() { }
            /// <summary>
            /// Checks the stream named "file", found through the scope chain. With no such stream
            /// the null reference is caught and reported as Runtime; a closed stream reports true.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    if (values.Count != 0)
                    {
                        return new EvaluateResult(Status.Code.ArgCountMismatch,
                            new Status.Field("Name", "EOF"),
                            new Status.Field("Required", 0),
                            new Status.Field("Count", values.Count));
                    }
                    else
                    {
                        Exp.Stream stream = environ.Stream("file");
                        return new EvaluateResult(new Instance(stream.EndOfFile));
                    }
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime, new Status.Field("Text", e.Message));
                }
            }
        }
        #endregion

        /// <summary>
        /// One member per library function plus Call, Instance, Get and LF; each Func subclass
        /// returns its own member from ID.
        /// </summary>
        public enum ID
        {
            Char,
            Len,
            Pi,
            Sin,
            Cos,
            Tan,
            ArcSin,
            ArcCos,
            ArcTan,
            Int,
            Abs,
            Random,
            Sgn,
            Log,
            Log10,
            Sqrt,
            ToString,
            ToReal,
            ToInteger,
            ToChar,
            ToCode,
            Size,
            Call,
            Instance,
            Get,
            ToFixed,
            EOF,
            LF
        }

        #region Operators

        /// <summary>
        /// Base class for Operator that operate on two operands
        /// </summary>
        public abstract class BinaryOperator : IExpression
        {
            /// <summary>
            /// Identifies which operator this is.
            /// </summary>
            public abstract OperID ID { get; }
            private ExpressionList subs;

            public BinaryOperator()
            {
                // Two null slots so Left and Right can be set later through the properties.
                this.subs = new ExpressionList(2);
            }
            public BinaryOperator(IExpression Left, IExpression Right)
            {
                this.subs = new ExpressionList(2);
                subs[0] = Left;
                subs[1] = Right;
            }
            public ExpressionList SubExpressions
            {
                get { return subs; }
            }
            /// <summary>
            /// Left operand
            /// </summary>
            public IExpression Left
            {
                get { return subs[0]; }
                set { subs[0] = value; }
            }
            /// <summary>
            /// Right operand-
            /// </summary>
            public IExpression Right
            {
                get { return subs[1]; }
                set { subs[1] = value; }
            }
            public virtual Status.Data Initialize(ScopeEnviron Environ, Instance Values)
            {
                return new Status.Data();
            }
            /// <summary>
            /// Returns an Ok result holding an empty Instance when a subclass does not override it.
            /// </summary>
            public virtual EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                return new EvaluateResult();
            }
            public virtual ConfirmResult Confirm(ScopeEnviron environ, Instance values, Instance returnedValue)

            {
                return new ConfirmResult();
            }
        }

        /// <summary>
        /// Base class for Operator that operate on a single operands
        /// </summary>
        public abstract class UnaryOperator : IExpression
        {
            /// <summary>
            /// Identifies which operator this is.
            /// </summary>
            public abstract OperID ID { get; }
            private ExpressionList subs;

            public UnaryOperator()
            {
                // One null slot so Operand can be set later.
                subs = new ExpressionList(1);
            }
            public UnaryOperator(IExpression Operand)
            {
                subs = new ExpressionList(1);
                subs[0] = Operand;

            }

            public ExpressionList SubExpressions
            {
                get { return subs; }
            }
            /// <summary>
            /// The operand
            /// </summary>
            public IExpression Operand
            {
                get { return subs[0]; }
                set { subs[0] = value; }
            }
            public virtual EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                return new EvaluateResult();
            }

            public Status.Data Initialize(ScopeEnviron Environ, Instance Values)
            {
                return new Status.Data();
            }

            public virtual ConfirmResult Confirm(ScopeEnviron Environ, Instance Values, Instance EvaluatedValue)
            {
                return new ConfirmResult();
            }
        }


        /// <summary>
        /// Adds to numbers together
        /// </summary>
        public class Add : BinaryOperator
        {
            public Add(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Add() : base() { }
            public override OperID ID
            {
                get { return OperID.Add; }
            }
            /// <summary>
            /// Both operands are read as double before the type check; a non-number reads as 0.0
            /// but is rejected just after. The sum is always a Real, so 2 + 3 gives a Real with
            /// data "5".
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)

            {
                EvaluateResult result;

                double Left = values[0].ToReal();
                double Right = values[1].ToReal();
                try
                {
                    if (!values[0].IsNumber || !values[1].IsNumber)
                        result = new EvaluateResult(Status.Code.MathTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Add"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    else
                    {
                        // Building the Instance sets IsOverflow for an infinite or NaN sum, for
                        // example 1e308 + 1e308.
                        Instance value = new Instance(Left + Right);
                        if (value.IsOverflow)
                            result = new EvaluateResult(Status.Code.Overflow,
                                new Status.Field("Action Name", Status.Type.Name, "Add"),
                                new Status.Field("Text", Left.ToString() + " + " + Right.ToString()));
                        else
                            result = new EvaluateResult(new Instance(value));
                    }
                }
                catch (OverflowException)
                {
                    // An OverflowException is reported the same way as an infinite result.
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Add"),
                        new Status.Field("Text", Left.ToString() + " + " + Right.ToString()));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                            new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Substracts two numbers together
        /// </summary>
        public class Subtract : BinaryOperator
        {

            public Subtract(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Subtract() : base() { }
            public override OperID ID
            {
                get { return OperID.Substract; }
            }
            /// <summary>
            /// Same path as Add: operands read as double, result always Real, overflow read from
            /// the new Instance.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                double Left = values[0].ToReal();
                double Right = values[1].ToReal();
                try
                {
                    if (!values[0].IsNumber || !values[1].IsNumber)
                    {
                        result = new EvaluateResult(Status.Code.MathTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Subtract"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        Instance value = new Instance(Left - Right);
                        if (value.IsOverflow)
                        {
                            result = new EvaluateResult(Status.Code.Overflow,
                                new Status.Field("Action Name", Status.Type.Name, "Subtract"),
                                new Status.Field("Text", Left.ToString() + " - " + Right.ToString()));
                        }
                        else
                        {
                            result = new EvaluateResult(new Instance(value));
                        }
                    }
                }
                catch (OverflowException)
                {
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Subtract"),
                        new Status.Field("Text", Left.ToString() + " - " + Right.ToString()));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                        new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Multiplies two numbers together
        /// </summary>
        public class Multiply : BinaryOperator
        {
            public Multiply(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Multiply() : base() { }
            public override OperID ID
            {
                get { return OperID.Multiply; }
            }
            /// <summary>
            /// Same path as Add: operands read as double, result always Real, overflow read from
            /// the new Instance.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                double Left = values[0].ToReal();
                double Right = values[1].ToReal();
                try
                {
                    if (!values[0].IsNumber || !values[1].IsNumber)
                    {
                        result = new EvaluateResult(Status.Code.MathTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Multiply"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        Instance value = new Instance(Left * Right);
                        if (value.IsOverflow)
                        {
                            result = new EvaluateResult(Status.Code.Overflow,
                                new Status.Field("Action Name", Status.Type.Name, "Multiply"),
                                new Status.Field("Text", Left.ToString() + " * " + Right.ToString()));
                        }
                        else
                        {
                            result = new EvaluateResult(new Instance(value));
                        }
                    }
                }
                catch (OverflowException)
                {
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Multiply"),
                        new Status.Field("Text", Left.ToString() + " * " + Right.ToString()));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Divides two numbers
        /// </summary>
        public class Divide : BinaryOperator
        {
            public Divide(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Divide() : base() { }
            public override OperID ID
            {
                get { return OperID.Divide; }
            }
            /// <summary>
            /// Same path as Add, with a zero-divisor check first; 7 / 2 gives the Real 3.5.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                double Left = values[0].ToReal();
                double Right = values[1].ToReal();
                try
                {
                    if (!values[0].IsNumber || !values[1].IsNumber)
                    {
                        result = new EvaluateResult(Status.Code.MathTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Divide"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        // The divisor is checked before dividing, since a double division by zero
                        // gives infinity instead of throwing; 0.0 and -0.0 both match.
                        if (Right == 0.0)
                        {
                            return new EvaluateResult(Status.Code.DivideByZero,
                                new Status.Field("Left Value", Left),
                                new Status.Field("Right Value", Right));
                        }
                        else
                        {
                            Instance value = new Instance(Left / Right);
                            if (value.IsOverflow)
                            {
                                result = new EvaluateResult(Status.Code.Overflow,
                                    new Status.Field("Action Name", Status.Type.Name, "Divide"),
                                    new Status.Field("Text", Left.ToString() + " / " + Right.ToString()));
                            }
                            else
                            {
                                result = new EvaluateResult(new Instance(value));
                            }
                        }

                    }
                }
                catch (OverflowException)
                {
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Divide"),
                        new Status.Field("Text", Left.ToString() + " / " + Right.ToString()));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }
        /// <summary>
        /// Takes modulus of number to denominator
        /// </summary>
        public class Mod : BinaryOperator
        {
            public Mod(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Mod() : base() { }
            public override OperID ID
            {
                get { return OperID.Mod; }
            }
            /// <summary>
            /// Remainder of two non-negative numbers, computed as double.
            /// </summary>
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                double Left = values[0].ToReal();
                double Right = values[1].ToReal();
                try
                {
                    if (!values[0].IsNumber || !values[1].IsNumber)
                    {
                        result = new EvaluateResult(Status.Code.MathTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Modulus"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        // A zero divisor is checked first, then the left operand's sign, then the
                        // right's, so -7 % 2 reports the left value.
                        if (Right == 0.0)
                        {
                            return new EvaluateResult(Status.Code.ModulusByZero,
                                new Status.Field("Left Value", Left),
                                new Status.Field("Right Value", Right));
                        }
                        else if (Left < 0)
                        {
                            return new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Value", Left),
                                new Status.Field("Name", "% mod"));
                        }
                        else if (Right < 0)
                        {
                            return new EvaluateResult(Status.Code.IllegalValue,
                                new Status.Field("Value", Right),
                                new Status.Field("Name", "% mod"));
                        }
                        else
                        {
                            // The double remainder keeps fractions: 7.5 % 2 gives 1.5, and the
                            // result is Real even for Integer operands.
                            Instance value = new Instance(Left % Right);
                            if (value.IsOverflow)
                            {
                                result = new EvaluateResult(Status.Code.Overflow,
                                    new Status.Field("Action Name", Status.Type.Name, "Modulus"),
                                    new Status.Field("Text", Left.ToString() + " % " + Right.ToString()));
                            }
                            else
                            {
                                result = new EvaluateResult(new Instance(value));
                            }
                        }
                    }
                }
                catch (OverflowException)
                {
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Modulus"),
                        new Status.Field("Text", Left.ToString() + " % " + Right.ToString()));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Raises a number to a power
        /// </summary>
        public class Power : BinaryOperator
        {
            public Power(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Power() : base() { }
            public override OperID ID
            {
                get { return OperID.Power; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                double Left = values[0].ToReal();
                double Right = values[1].ToReal();
                try
                {
                    if (!values[0].IsNumber || !values[1].IsNumber)
                    {
                        result = new EvaluateResult(Status.Code.MathTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Exponent"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        // Math.Pow gives NaN for a negative base with a fractional exponent, such
                        // as -8 ^ 0.5, which is reported as Overflow like an infinite result.
                        Instance value = new Instance(Math.Pow(Left, Right));
                        if (value.IsOverflow)
                        {
                            result = new EvaluateResult(Status.Code.Overflow,
                                new Status.Field("Action Name", Status.Type.Name, "Exponent"),
                                new Status.Field("Text", Left.ToString() + " ^ " + Right.ToString()));
                        }
                        else
                        {
                            result = new EvaluateResult(new Instance(value));
                        }
                    }
                }
                catch (OverflowException)
                {
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Exponent"),
                        new Status.Field("Text", Left.ToString() + " ^ " + Right.ToString()));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Negates a single operand
        /// </summary>
        public class Negative : UnaryOperator
        {
            public Negative(IExpression Operand) : base(Operand) { }
            public Negative() : base() { }
            public override OperID ID
            {
                get { return OperID.Negative; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // The result is Real, computed as 0.0 minus the value, so negating Integer 5
                    // gives Real -5.
                    if (values[0].IsNumber)
                    {
                        double Number = values[0].ToReal();
                        result = new EvaluateResult(new Instance(0.0 - Number));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.NegateTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Negate"),
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                }
                catch (OverflowException)
                {
                    result = new EvaluateResult(Status.Code.Overflow,
                        new Status.Field("Action Name", Status.Type.Name, "Negate"),
                        new Status.Field("Text", "- " + values[0].ToString()));
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Boolean And
        /// </summary>
        public class And : BinaryOperator
        {
            public And(IExpression Left, IExpression Right) : base(Left, Right) { }
            public And() : base() { }
            public override OperID ID
            {
                get { return OperID.And; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // Both operands are already evaluated before this runs, so there is no
                    // short-circuit: an error while evaluating the right operand stops the run
                    // even when the left is false.
                    if (values[0].IsBoolean && values[1].IsBoolean)
                    {
                        Boolean Left = values[0].ToBoolean();
                        Boolean Right = values[1].ToBoolean();
                        result = new EvaluateResult(new Instance(Left && Right));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.BooleanTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "And"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Boolean Or
        /// </summary>
        public class Or : BinaryOperator
        {
            public Or(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Or() : base() { }
            public override OperID ID
            {
                get { return OperID.Or; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // As with And, both operands are evaluated first, so a true left operand does
                    // not skip the right.
                    if (values[0].IsBoolean && values[1].IsBoolean)
                    {
                        Boolean Left = values[0].ToBoolean();
                        Boolean Right = values[1].ToBoolean();
                        result = new EvaluateResult(new Instance(Left || Right));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.BooleanTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Or"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Boolean Not
        /// </summary>
        public class Not : UnaryOperator
        {
            public Not(IExpression Operand) : base(Operand) { }
            public Not() : base() { }
            public override OperID ID
            {
                get { return OperID.Not; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // Only a Boolean operand is accepted; anything else reports NotTypeMismatch
                    // with its type.
                    if (values[0].IsBoolean)
                    {
                        Boolean Left = values[0].ToBoolean();
                        result = new EvaluateResult(new Instance(!Left));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.NotTypeMismatch,
                            new Status.Field("Actual Type", Status.Type.Name, values[0].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Tests for equality between two operands
        /// </summary>
        public class Equal : BinaryOperator
        {
            public Equal(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Equal() : base() { }
            public override OperID ID
            {
                get { return OperID.Equal; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // Integer and Real compare by value as doubles, so 5 = 5.0 is true.
                    if (values[0].IsNumber && values[1].IsNumber)
                    {
                        double Left = values[0].ToReal();
                        double Right = values[1].ToReal();
                        result = new EvaluateResult(new Instance(Left == Right));
                    }
                    else if (values[0].IsString && values[1].IsString)
                    {
                        // Strings and Characters compare ordinally, case-sensitive and without
                        // culture rules, so "a" = "A" is false.
                        String Left = values[0].ToString();
                        String Right = values[1].ToString();
                        result = new EvaluateResult(new Instance(String.Compare(Left, Right, StringComparison.Ordinal) == 0));
                    }
                    else if (values[0].IsBoolean && values[1].IsBoolean)
                    {
                        Boolean Left = values[0].ToBoolean();
                        Boolean Right = values[1].ToBoolean();
                        result = new EvaluateResult(new Instance(Left == Right));
                    }
                    else
                    {
                        // Mixing kinds, such as a number with a string, is an error rather than
                        // false.
                        result = new EvaluateResult(Status.Code.EqualityTypeMistmatch,
                            new Status.Field("Name", Status.Type.Name, "Equal"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Tests for inequality between two operands
        /// </summary>
        public class NotEqual : BinaryOperator
        {
            public NotEqual(IExpression Left, IExpression Right) : base(Left, Right) { }
            public NotEqual() : base() { }
            public override OperID ID
            {
                get { return OperID.NotEqual; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;

                try
                {
                    // Same kind rules as Equal with the result inverted: 5 != 5.0 is false.
                    if (values[0].IsNumber && values[1].IsNumber)
                    {
                        double Left = values[0].ToReal();
                        double Right = values[1].ToReal();
                        result = new EvaluateResult(new Instance(Left != Right));
                    }
                    else if (values[0].IsString && values[1].IsString)
                    {
                        String Left = values[0].ToString();
                        String Right = values[1].ToString();
                        result = new EvaluateResult(new Instance(String.Compare(Left, Right, StringComparison.Ordinal) != 0));
                    }
                    else if (values[0].IsBoolean && values[1].IsBoolean)
                    {
                        Boolean Left = values[0].ToBoolean();
                        Boolean Right = values[1].ToBoolean();
                        result = new EvaluateResult(new Instance(Left != Right));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.EqualityTypeMistmatch,
                            new Status.Field("Name", Status.Type.Name, "Not Equal"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }


        /// <summary>
        /// Determines if Left is less then right
        /// </summary>
        public class LessThan : BinaryOperator
        {
            public LessThan(IExpression Left, IExpression Right) : base(Left, Right) { }
            public LessThan() : base() { }
            public override OperID ID
            {
                get { return OperID.LessThan; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // Numbers compare as doubles; Booleans are not ordered and fall through to the
                    // mismatch error.
                    if (values[0].IsNumber && values[1].IsNumber)
                    {
                        double Left = values[0].ToReal();
                        double Right = values[1].ToReal();
                        result = new EvaluateResult(new Instance(Left < Right));
                    }
                    else if (values[0].IsString && values[1].IsString)
                    {
                        // Ordinal order puts uppercase ASCII letters before lowercase ones, so "Z"
                        // < "a" is true.
                        String Left = values[0].ToString();
                        String Right = values[1].ToString();
                        result = new EvaluateResult(new Instance(String.Compare(Left, Right, StringComparison.Ordinal) < 0));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.CompareTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Less Than"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Determines if Left is less then or equal to right
        /// </summary>            
        public class LessEqualThan : BinaryOperator
        {
            public LessEqualThan(IExpression Left, IExpression Right) : base(Left, Right) { }
            public LessEqualThan() : base() { }
            public override OperID ID
            {
                get { return OperID.LessEqualThan; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // Numbers compare as doubles, so 3 <= 3.0 is true.
                    if (values[0].IsNumber && values[1].IsNumber)
                    {
                        double Left = values[0].ToReal();
                        double Right = values[1].ToReal();
                        result = new EvaluateResult(new Instance(Left <= Right));
                    }
                    else if (values[0].IsString && values[1].IsString)
                    {
                        String Left = values[0].ToString();
                        String Right = values[1].ToString();
                        result = new EvaluateResult(new Instance(String.Compare(Left, Right, StringComparison.Ordinal) <= 0));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.CompareTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Less Than Equal"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Determines if Left is more then right
        /// </summary>
        public class GreaterThan : BinaryOperator
        {
            public GreaterThan(IExpression Left, IExpression Right) : base(Left, Right) { }
            public GreaterThan() : base() { }
            public override OperID ID
            {
                get { return OperID.GreaterThan; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // Numbers compare as doubles; strings below use ordinal order.
                    if (values[0].IsNumber && values[1].IsNumber)
                    {
                        double Left = values[0].ToReal();
                        double Right = values[1].ToReal();
                        result = new EvaluateResult(new Instance(Left > Right));
                    }
                    else if (values[0].IsString && values[1].IsString)
                    {
                        String Left = values[0].ToString();
                        String Right = values[1].ToString();
                        result = new EvaluateResult(new Instance(String.Compare(Left, Right, StringComparison.Ordinal) > 0));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.CompareTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Greater Than"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Determines if Left is more then or equal to right
        /// </summary>
        public class GreaterEqualThan : BinaryOperator
        {
            public GreaterEqualThan(IExpression Left, IExpression Right) : base(Left, Right) { }

            public override OperID ID
            {
                get { return OperID.GreaterEqualThan; }

            }
            public GreaterEqualThan() : base() { }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                EvaluateResult result;
                try
                {
                    // Numbers compare as doubles, so 4.0 >= 4 is true.
                    if (values[0].IsNumber && values[1].IsNumber)
                    {
                        double Left = values[0].ToReal();
                        double Right = values[1].ToReal();
                        result = new EvaluateResult(new Instance(Left >= Right));
                    }
                    else if (values[0].IsString && values[1].IsString)
                    {
                        String Left = values[0].ToString();
                        String Right = values[1].ToString();
                        result = new EvaluateResult(new Instance(String.Compare(Left, Right, StringComparison.Ordinal) >= 0));
                    }
                    else
                    {
                        result = new EvaluateResult(Status.Code.CompareTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Greater Equal Than"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                }
                catch (Exception e)
                {
                    result = new EvaluateResult(Status.Code.Runtime,
                       new Status.Field("Text", e.Message));
                }
                return result;
            }
        }

        /// <summary>
        /// Concatenates two operands to create a single string
        /// </summary>
        public class Concatenate : BinaryOperator
        {
            public Concatenate(IExpression Left, IExpression Right) : base(Left, Right) { }
            public Concatenate() : base() { }
            public override OperID ID
            {
                get { return OperID.Concatenate; }
            }
            public override EvaluateResult Evaluate(int evaluateCount, ScopeEnviron environ, Instance values)
            {
                try
                {
                    // Accepts any assigned scalar through its stored text: 3 & "x" gives "3x" and
                    // 2.5 & "" gives "2.5". Arrays and unassigned values fail with the
                    // MathTypeMismatch code.
                    if (!values[0].CanConvertString() || !values[1].CanConvertString())
                    {
                        return new EvaluateResult(Status.Code.MathTypeMismatch,
                            new Status.Field("Name", Status.Type.Name, "Concatenation"),
                            new Status.Field("Left Type", Status.Type.Name, values[0].TypeName()),
                            new Status.Field("Right Type", Status.Type.Name, values[1].TypeName()));
                    }
                    else
                    {
                        String Left = values[0].ToString();
                        String Right = values[1].ToString();
                        // The result is always typed String.
                        return new EvaluateResult(new Instance(Left + Right));
                    }
                }
                catch (Exception e)
                {
                    return new EvaluateResult(Status.Code.Runtime,
                      new Status.Field("Text", e.Message));
                }
            }
        }


        #endregion

        public enum OperID
        {
            Add,
            Substract,
            Multiply,
            Divide,
            Mod,
            Power,
            Negative,
            And,
            Or,
            Not,
            Equal,
            NotEqual,
            LessThan,
            LessEqualThan,
            GreaterThan,
            GreaterEqualThan,
            Concatenate
        }

        /// <summary>
        /// Manage Instance access to Varaible objects
        /// </summary>
        public class Get : IExpression
        {
            /// <summary>
            /// Variable name as given; HasVariable trims it before lookup.
            /// </summary>
            private string name;
            private ExpressionList subs;

            /// <summary>
            /// The variable being referenced
            /// </summary>
            public string Name
            {
                get { return name; }
            }
            public Get()
            {
                subs = new ExpressionList();
            }
            public Get(string Name)
            {
                this.name = Name;
                this.subs = new ExpressionList();
            }
            /// <summary>
            /// The subscript expression is the only sub-expression, so its value arrives in
            /// Values[0] before Evaluate runs.
            /// </summary>
            public Get(string Name, IExpression subscript)
            {
                this.name = Name;
                this.subs = new ExpressionList(1);
                subs[0] = subscript;
            }
            public ExpressionList SubExpressions
            {
                get { return subs; }
            }
            /// <summary>
            /// The subscript
            /// </summary>
            public ExpressionList Subscript
            {
                // Same list as SubExpressions.
                get { return subs; }
            }
            public Status.Data Initialize(ScopeEnviron Environ, Instance Values)
            {
                return new Status.Data();
            }
            public EvaluateResult Evaluate(int EvaluateCount, ScopeEnviron Environ, Instance Values)
            {
                GetResult found;
                EvaluateResult result;

                // HasVariable and Variable both walk the scope chain innermost first, so a local
                // hides a global of the same name.
                if (!Environ.HasVariable(name))
                {
                    result = new EvaluateResult(Status.Code.VarNotDeclared,
                        new Status.Field("Name", name));
                }
                else
                {
                    Variable var = Environ.Variable(Name);
                    // With no subscripts the variable's whole Instance is returned, which for an
                    // array is the array itself; with one, GetValue checks shape and bounds.
                    if (Values.Count == 0)
                    {
                        found = Exp.GetValue(var);
                    }
                    else
                    {
                        found = Exp.GetValue(var, Values);
                    }
                    if (found.Status.IsError)
                    {
                        // Error statuses from GetValue pass on with a null Instance; Execute reads
                        // the status first and stops.
                        result = new EvaluateResult(found.Instance, found.Status);
                    }
                    else if (found.Instance.IsNull)
                    {
                        // An element or scalar never assigned has null data and is reported
                        // instead of returned.
                        result = new EvaluateResult(Status.Code.VarNotInitialized,
                            new Status.Field("Name", name));
                    }
                    else
                    {
                        // The variable's own Instance is returned, not a copy, so the parent
                        // record holds the same object.
                        result = new EvaluateResult(found.Instance, found.Status);
                    }
                }
                return result;
            }
            public ConfirmResult Confirm(ScopeEnviron Environ, Instance Values, Instance EvaluatedValue)
            {
                return new ConfirmResult();
            }
        }

        /// <summary>
        /// Ordered list of Stream objects with lookup by exact name.
        /// </summary>
        public class StreamList
        {
            private ArrayList items;
            public StreamList()
            {
                items = new ArrayList();
            }
            public int Add(Stream item)
            {
                items.Add(item);
                // Returns the new item's position, which is Count - 1 after the append.
                return items.Count - 1;
            }
            public int Count
            {
                get { return items.Count; }
            }
            public void Clear()
            {
                items.Clear();
            }
            public Stream this[int index]
            {
                get { return items[index] as Stream; }
                set { items[index] = value; }
            }
            public Stream this[string name]
            {
                get
                {
                    // A missing name gives index -1, which the int indexer passes to ArrayList, so
                    // both get and set then throw ArgumentOutOfRangeException.
                    int index = FindIndex(name);
                    return this[index];
                }
                set
                {
                    int index = FindIndex(name);
                    this[index] = value;
                }
            }
            public int FindIndex(string name)
            {
                int index = -1;
                int pos = 0;
                while (pos < items.Count && index == -1)
                {
                    // Exact, case-sensitive comparison with no trimming.
                    if (this[pos].Name == name)
                    {
                        index = pos;
                    }
                    ++pos;
                }
                return index;
            }
        }

        /// <summary>
        /// Everything that we know about an interface
        /// </summary>
        public class Stream
        {
            /// <summary>
            /// Closed until Open succeeds; Read and Write each allow only their own operation.
            /// </summary>
            public enum AccessMode
            {
                Closed, Read, Write
            }

            /// <summary>
            /// One queued line: Text is what Read returns and what a flush writes; Value defaults
            /// to 0.0.
            /// </summary>
            public class Item
            {
                public string Text;
                public double Value;
                public Item()
                {
                    Text = "";
                    Value = 0.0;
                }
                public Item(string text, double value)
                {
                    Text = text;
                    Value = value;
                }
                public Item(string text)
                {
                    Text = text;
                    Value = 0.0;
                }
                public override string ToString()
                {
                    return Text;
                }
            }

            public string Name;
            public bool UserDefined;
            /// <summary>
            /// Used in both directions: Read serves queued items before touching the file, and in
            /// Write mode queued items are written to the file before each Write and on Close.
            /// </summary>
            private Queue queue;
            public AccessMode Mode;

            /// <summary>
            /// Set by RequestInput and cleared by Close.
            /// </summary>
            public Boolean Request;
            public String RequestName;
            public BaseType RequestType;

            /// <summary>
            /// Outcome of the last Open, Read, Write or Close; errors are recorded here rather than
            /// thrown.
            /// </summary>
            public Status.Data Status;
            /// <summary>
            /// Opened only when Open succeeds in Write mode.
            /// </summary>
            private System.IO.TextWriter writer;
            /// <summary>
            /// Opened only when Open succeeds in Read mode.
            /// </summary>
            private System.IO.TextReader reader;

            /// <summary>
            /// Sets Mode without opening any file, so a later Open reports FileAlreadyOpen unless
            /// mode is Closed.
            /// </summary>
            public Stream(string name, bool userDefined, AccessMode mode)
            {
                queue = new Queue();
                Name = name;
                UserDefined = userDefined;
                Mode = mode;
                Request = false;
                RequestType = BaseType.None;
                RequestName = "";
                Status = new Status.Data(Exp.Status.Code.Ok);
            }
            public Stream(string name, bool userDefined)
            {
                queue = new Queue();
                Name = name;
                UserDefined = userDefined;
                Mode = AccessMode.Closed;
                Request = false;
                RequestType = BaseType.None;
                RequestName = "";
                Status = new Status.Data(Exp.Status.Code.Ok);
            }
            public void Enqueue(Item item)
            {
                queue.Enqueue(item);
            }
            public void Enqueue(string text, double value)
            {
                queue.Enqueue(new Item(text, value));
            }
            public void Enqueue(string text)
            {
                queue.Enqueue(new Item(text, 0.0));
            }
            public Item Dequeue()
            {
                return queue.Dequeue() as Item;
            }
            public int Count
            {
                get { return queue.Count; }
            }
            public void Clear()
            {
                queue.Clear();
            }
            /// <summary>
            /// Fails with FileAlreadyOpen unless the stream is Closed, and returns true when Status
            /// is not an error. Passing Closed as mode changes nothing and returns true.
            /// </summary>
            public Boolean Open(string path, AccessMode mode)
            {
                Status = new Status.Data();
                if (Mode != AccessMode.Closed)
                    Status = new Status.Data(Exp.Status.Code.FileAlreadyOpen,
                        new Status.Field("Current Mode", Exp.Status.Type.Name, Mode.ToString()));
                else
                {
                    switch (mode)
                    {
                        case AccessMode.Read:
                            try
                            {
                                // Every failure of StreamReader, whatever its cause, is reported
                                // as FileNotFound with the path split into file and folder by
                                // Path.
                                reader = new StreamReader(path);
                                Mode = mode;
                            }
                            catch
                            {
                                Mode = AccessMode.Closed;
                                Status = new Status.Data(Exp.Status.Code.FileNotFound,
                                    new Status.Field("File", Path.GetFileName(path)),
                                    new Status.Field("Folder", Path.GetDirectoryName(path))
                                );
                            }
                            break;

                        case AccessMode.Write:
                            try
                            {
                                // StreamWriter creates the file or overwrites an existing one;
                                // failures report FileCannotAccess with the exception message.
                                writer = new StreamWriter(path);
                                Mode = mode;
                            }
                            catch (Exception e)
                            {
                                Mode = AccessMode.Closed;
                                Status = new Status.Data(Exp.Status.Code.FileCannotAccess,
                                    new Status.Field("Text", e.Message));
                            }
                            break;
                    }
                }
                return !Status.IsError;
            }
            public void Close()
            {
                // In Read mode queued input is discarded; in Write mode queued lines are written
                // before closing. Closing an already closed stream only resets the fields below.
                switch (Mode)
                {
                    case AccessMode.Read:
                        queue.Clear();
                        reader.Close();
                        break;

                    case AccessMode.Write:
                        dumpWriteQueue();
                        writer.Close();
                        break;
                }
                Request = false;
                RequestType = BaseType.None;
                RequestName = "";
                Mode = AccessMode.Closed;
                Status = new Status.Data(Exp.Status.Code.Ok);
            }
            public void Write(string text)
            {
                // Errors are stored in Status instead of being returned, so callers check Status
                // after writing.
                if (Mode == AccessMode.Closed)
                    Status = new Status.Data(Exp.Status.Code.FileNotOpen);
                else if (Mode != AccessMode.Write)
                    Status = new Status.Data(Exp.Status.Code.FileInvalidMode,
                        new Status.Field("Current Mode", Exp.Status.Type.Name, Mode.ToString()),
                        new Status.Field("Attempted Mode", Exp.Status.Type.Name, "Write"));
                else
                {
                    // Queued lines are flushed first so they land in the file before text; each
                    // line ends with the writer's newline.
                    dumpWriteQueue();
                    writer.WriteLine(text);
                }
            }
            public Item Read()
            {
                Item result;
                // A queued item is served first, even when the stream is closed; otherwise Read
                // mode and unread data are required.
                if (queue.Count >= 1)
                    result = queue.Dequeue() as Item;
                else if (Mode == AccessMode.Closed)
                {
                    Status = new Status.Data(Exp.Status.Code.FileNotOpen);
                    result = new Item("");
                }
                else if (Mode != AccessMode.Read)
                {
                    Status = new Status.Data(Exp.Status.Code.FileInvalidMode,
                        new Status.Field("Current Mode", Exp.Status.Type.Name, Mode.ToString()),
                        new Status.Field("Attempted Mode", Exp.Status.Type.Name, "Read"));
                    result = new Item("");
                }
                else if (EndOfFile)
                {
                    // Reading past the end sets FileReadPastEnd and returns an Item with empty
                    // text rather than null.
                    Status = new Status.Data(Exp.Status.Code.FileReadPastEnd);
                    result = new Item("");
                }
                else
                    result = new Item(reader.ReadLine());
                return result;
            }
            public Boolean EndOfFile
            {
                get
                {
                    // A closed stream is at end; otherwise Peek returns -1 when no characters
                    // remain.
                    if (Mode == AccessMode.Closed)
                        return true;
                    return reader.Peek() == -1;
                }
            }
            private void dumpWriteQueue()
            {
                // Writes queued items in arrival order, emptying the queue.
                while (queue.Count >= 1)
                {
                    Item next = queue.Dequeue() as Item;
                    writer.WriteLine(next.Text);
                }
            }
            public Boolean IsReady()
            {
                // True when queued items exist; the file's content is not considered.
                return queue.Count >= 1;
            }
            /// <summary>
            /// Records the label and required type and sets Request; it does not read from the file
            /// or the queue.
            /// </summary>
            public void RequestInput(string label, BaseType required)
            {
                Request = true;
                RequestName = label;
                RequestType = required;
            }
        }

        /// <summary>
        /// Result codes and detail fields shared by all evaluation steps.
        /// </summary>
        public static class Status
        {
            /// <summary>
            /// The sign carries meaning: zero is Ok, positive codes are non-error states that stop
            /// or suspend a run, and negative codes are errors grouped by hundreds.
            /// </summary>
            public enum Code
            {
                Ok = 0,
                WaitInput = 1, Complete = 2, Pause = 3,
                /// <summary>
                /// Negative, so IsError counts it as an error.
                /// </summary>
                Incomplete = -1,

                LexicalError = -101,
                SyntaxEnd = -102, SyntaxUnexpected = -103,

                ArgCountMismatch = -105, ArgTypeMismatch = -106,

                SubscriptTypeMismatch = -150,
                AssignTypeMismatch = -151, MathTypeMismatch = -152, BooleanTypeMismatch = -153,
                CompareTypeMismatch = -154, EqualityTypeMistmatch = -155, NotTypeMismatch = -156, NegateTypeMismatch = -157,

                ShapeTypeMismatch = -158,

                VarNotInitialized = -201, VarNotDeclared = -202, DuplicateDef = -203,

                MissingSubscripts = -204, BadSubscript = -205, NotAnArray = -206,

                IllegalValue = -300, ModulusByZero = -301, DivideByZero = -302, Overflow = -304,
                StepIsZero = -305, StepIsNegative = -306,

                MethodNotDefined = -400, IdentifierInvalid = -401,

                FuncMissingReturnVar = -402, FuncReturnsNoValue = -403,

                FileInvalidMode = -500, FileReadPastEnd = -501, FileNotFound = -502, FileCannotAccess = -503,
                FileAlreadyOpen = -504, FileNotOpen = -505, FileAlreadyExists = -506,

                Runtime = -900,
                StackOverflow = -1000

            }
            /// <summary>
            /// Marks whether a field value is literal text or a name such as a type or action.
            /// </summary>
            public enum Type { Literal = 1, Name = 2 };

            /// <summary>
            /// Status field name/value pair
            /// </summary>
            public class Field
            {
                public string Name;
                public string Value;
                public Type ValueType;
                public override string ToString()
                {
                    // Renders as "Name=Value", for example "Max=4".
                    return Name + "=" + Value;
                }
                public Field(string name, string value)
                {
                    Name = name;
                    Value = value;
                    // Plain text values default to Literal.
                    ValueType = Type.Literal;
                }
                public Field(string name, Instance value)
                {
                    Name = name;
                    // Takes the value's stored text, which is "[...]" for arrays and can be null.
                    Value = value.ToString();
                    ValueType = Type.Literal;
                }
                public Field(string name, double value)
                {
                    Name = name;
                    // Formatted with NumberFormat; long values also bind here through the implicit
                    // long-to-double conversion, so a subscript of 7 shows as "7".
                    Value = value.ToString(Exp.NumberFormat);
                    ValueType = Type.Literal;
                }
                public Field(string name, int value)
                {
                    Name = name;
                    // Formatted with NumberFormat, as the counts in argument errors are.
                    Value = value.ToString(Exp.NumberFormat);
                    ValueType = Type.Literal;
                }
                public Field(string name, Type type, string value)
                {
                    Name = name;
                    Value = value;
                    // Lets callers tag a value as a Name, as the type and action fields do.
                    ValueType = type;
                }
            }
            /// <summary>
            /// Status code with its fields
            /// </summary>
            public class Data
            {
                public Code Code;
                /// <summary>
                /// Fields kept in the order they were added.
                /// </summary>
                private ArrayList fields = new ArrayList();
                /// <summary>
                /// Creates an Ok status
                /// </summary>
                public Data()
                {
                    // Ok with no fields.
                    Code = Code.Ok;
                }

                /// <summary>
                /// Creates a status with the given code
                /// </summary>
                public Data(Code status)
                {
                    // Code with no fields.
                    this.Code = status;
                }
                /// <summary>
                /// Creates a status with the given code and field infomation
                /// </summary>
                public Data(Code status, params Field[] fields)
                {
                    Code = status;
                    // Fields are appended in argument order.
                    Add(fields);
                }
                /// <summary>
                /// Determine if this is an error state
                /// </summary>
                public Boolean IsError
                {
                    // Every negative code, Incomplete included, is an error; Ok and the positive
                    // codes are not.
                    get { return (int)Code < 0; }
                }
                /// <summary>
                /// Appends fields to the current status
                /// </summary>
                public void Add(params Field[] items)
                {
                    // Appends in the order given after any existing fields.
                    for (int i = 0; i < items.Length; i++)
                    {
                        fields.Add(items[i]);
                    }
                }
                /// <summary>
                /// Access fields
                /// </summary>
                public int Count
                {
                    get { return fields.Count; }
                }
                public Field this[int index]
                {
                    // Returns null if the stored item is not a Field; an out-of-range index throws
                    // ArgumentOutOfRangeException.
                    get { return fields[index] as Field; }
                    set { fields[index] = value; }
                }
            }
        }
    }
}
