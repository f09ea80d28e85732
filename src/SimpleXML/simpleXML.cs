namespace SimpleXML
{
using System;
using Flowgorithm;
using System.Collections;


/// Basic XML Classes
#region XML Base
/// <summary>
/// XMLBase : XML Elements include Attributes and Nodes, which both use
/// a string for the name
/// 
/// This is abstracted out as a string that can be seen as a (key to a key-value pair)
/// </summary>
/// 
class XMLBase
{   /// <summary>
    /// Name is an XML element key name
    /// </summary>
    public string Name;

    /// <summary>
    /// Base key class for XML element key/value pairs
    /// </summary>
    public XMLBase() { }
}
#endregion

/******************************************************************************

    Objects which create an XML Document

******************************************************************************/
#region Document

/// <summary>
/// XML Document (top level XML element)
/// </summary>
class Document : Node
{
    /// <summary>
    /// Document constructor
    /// </summary>
    /// <param name="Name">Top-level node name (xml document name)</param>
    public Document(String Name)
        : base(Name)
    { }
   
    /// <summary>
    /// Override ToString to recursively write the node indentations
    /// </summary>
    /// <returns>A well formatted XML file (contents)</returns>
    public override string ToString()
    {
        // The declaration line is written here, and the reader skips it as a header.
        return "<?xml version=\"1.0\"?>\n" + ToString(0);
    }

}
#endregion

#region Attribute List

/// Attributes are things like: 
///        <xml_element <attribute>="<value>" ... />
///    i.e.
///        <option isPreferred="true"/> 
///  In this example "option" is the name of the XML element, and 
///  isPreferred is an attribute of the option element.
/// 
/// <summary>
/// Holds a single attribute and handles invalid (null) values.
/// 
/// Attributes are things like: 
///        <xml_element <attribute>="<value>" ... />
///    i.e.
///        <option isPreferred="true"/> 
///  In this example "option" is the name of the XML element, and 
///  isPreferred is an attribute of the option element.
/// </summary>
class Attribute : XMLBase
{
    /// <summary>
    /// Value of an attribute key-value pair
    /// </summary>
    public string Value;    

    /// <summary>
    /// Name of the attribute
    /// </summary>
    public string Name;     

    /// <summary>
    /// Create an attribute and ensure its values are invariable
    /// (always lower case, replacing spaces with hyphens, and
    /// not allowing a null string.
    /// </summary>
    /// <param name="name">Attribute name</param>
    /// <param name="value">Attribute value</param>
    public Attribute(string name, string value)
    {
        /* Set the variables first */
        setValues(name, value);
    }

    /// <summary>
    /// Make sure all values are valid.
    /// </summary>
    /// <param name="name">Attribute Name</param>
    /// <param name="value">Attribute value</param>
    private void setValues(string name, string value)
    {
        // This assigns the Name field declared in Attribute, which hides XMLBase.Name. Code
        // holding the object as XMLBase does not see this value.
        Name = ASCII.LCase(name).Replace(" ", "-");
        if (value == null)
            Value = "";
        else
            Value = value;
    }

    /// <summary>
    /// Returns the value with XML special and non-printable characters encoded
    /// </summary>
    /// <returns></returns>
    public string EncodedValue()
    {
        string output = "";
        for (int i = 0; i < Value.Length; i++)
        {
            char ch = Value[i];
            if (ch == '<')
                output += "&lt;";
            else if (ch == '>')
                output += "&gt;";
            else if (ch == '"')
                output += "&quot;";
            else if (ch == '&')
                output += "&amp;";
            else
            {
                int code = Value[i];

                // Only printable ASCII is written raw. A tab, newline or anything above '~'
                // becomes a decimal reference, such as a newline becoming "&#10;", so values
                // survive the round trip through decodeXMLText.
                if (code >= 32 && code <= 126)
                    output += Value[i].ToString();
                else
                    output += "&#" + code.ToString() + ";";
            }
        }
        return output;
    }

    /// <summary>
    /// Process this node into string form
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return Name + "=\"" + EncodedValue() + "\"";
    }
}

/// <summary>
/// Holds a list of attributes
/// </summary>
class AttributeList
{
    /// <summary>
    /// Local array class member
    /// </summary>
    ArrayList items = new ArrayList();
    
    /// <summary>
    /// Constructor for a new attribute list
    /// </summary>
    public AttributeList() { }
    

    /// <summary>
    /// Add an attribute to the list (preferred)
    /// </summary>
    /// <param name="attrib">The attribute (created somewhere else)</param>
    /// <returns></returns>
    public int Add(Attribute attrib)
    {
        return items.Add(attrib);
    }

    /// <summary>
    /// Add an attribute to the list (deprecated)
    /// </summary>
    /// <param name="name">the attribute's name</param>
    /// <param name="value">the attribute's value</param>
    /// <returns></returns>
    public int Add(string name, string value)
    {
        return items.Add(new Attribute(name, value));
    }
 
    /// <summary>
    /// Returns the size of the list
    /// </summary>
    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    /// <summary>
    /// Gets or sets the attribute at the given index
    /// </summary>
    /// <param name="Index"></param>
    /// <returns></returns>
    public Attribute this[int Index]
    {
        get
        {
            return (Attribute)items[Index];
        }
        set
        {
            items[Index] = value;
        }
    }

    /// <summary>
    /// Returns the value of a specified attribute name
    /// </summary>
    /// <param name="name">key</param>
    /// <param name="defaultValue">if this is not found, the default value is returned</param>
    /// <returns></returns>
    public string Value(string name, string defaultValue)
    {
        int i = IndexOf(name);
        if (i != -1)
            return (items[i] as Attribute).Value;
        else
            return defaultValue;
    }

    /// <summary>
    /// Returns the value of a specified attribute name
    /// </summary>
    /// <param name="name">The key for a key-value attribute</param>
    /// <returns>The item's value if it exists, or an empty string if
    ///          the value was not found.</returns>
    public string Value(string name)
    {
        return Value(name, "");
    }
    
    /// <summary>
    /// Checks if a specific attribute exists and returns null if not found.
    /// </summary>
    /// <param name="Name">The attribute name</param>
    /// <returns>Specific attribute if found, null otherwise</returns>
    public Attribute this[string Name]
    {
        get
        {
            int i = IndexOf(Name);
            if (i != -1)
                return (items[i] as Attribute);
            else
                return null;
        }
        set
        {
            // The setter replaces the first attribute with this name or appends one. The stored
            // attribute's own Name is not changed to the index key.
            int i = IndexOf(Name);
            if (i != -1)
                items[i] = value;
            else
                Add(value);
        }
    }
    
    /// <summary>
    /// Returns the index in an attribute list to match a specified name,
    /// and returns -1 if the name was not found. Case insensitive.
    /// </summary>
    /// <param name="name">Attribute name to search</param>
    /// <returns>Index or -1 if not found</returns>
    public int IndexOf(string name)
    {
        int index = -1;
        for (int i = 0; i < items.Count && index == -1; i++)
            if (ASCII.TrimEquals((items[i] as Attribute).Name, name))
                index = i;
        return index;
    }

    /// <summary>
    /// Returns true if a specified attribute name exists in the list
    /// </summary>
    /// <param name="Name">Name of the attribute to search for</param>
    /// <returns>True if a named attribute is found</returns>
    public bool Contains(string Name)
    {
        return (IndexOf(Name) != -1);
    }

    /// <summary>
    /// Process all attributes into string form
    /// </summary>
    /// <returns>A string representation of the attribute list</returns>
    public override string ToString()
    {
        int i;
        string output = "";
        for (i = 0; i < Count; i++)
        {
            output += " " + this[i].ToString();
        }
        return output;
    }
    
}
#endregion

#region Node

/// <summary>
/// XML Node (node to process)
/// </summary>
class Node : XMLBase
{
    /// <summary>
    /// Get a list of node attributes
    /// </summary>
    public AttributeList Attributes;
    
    /// <summary>
    /// Get a list of node items
    /// </summary>
    public NodeList Nodes;
   
    /// Constructors
    #region Constructors

    /// <summary>
    /// Node constructor
    /// </summary>
    /// <param name="name">name as presented in XML</param>
    public Node(string name)
    {
        Name = ASCII.LCase(name).Replace(" ", "-");
        Attributes = new AttributeList();
        Nodes = new NodeList();
    }

    /// <summary>
    /// Node constructor
    /// </summary>
    /// <param name="name">Node name</param>
    /// <param name="list">A param length list of nodes or attributes that
    /// will be added to this node as children</param>
    public Node(string name, params XMLBase[] list)
    {
        Name = ASCII.LCase(name).Replace(" ", "-");
        Attributes = new AttributeList();
        Nodes = new NodeList();
        addList(list);
    }

    #endregion
    
    /// <summary>
    /// Add a child node to this node
    /// </summary>
    /// <param name="list">A param length list of nodes or attributes that
    /// will be added to this node as children</param>
    public void Add(params XMLBase[] list)
    {
        addList(list);
    }

    /// <summary>
    /// Adds nodes / attributes to this node
    /// </summary>
    /// <param name="list">An array of nodes or attributes</param>
    private void addList(XMLBase[] list)
    {
        // Walks the array bounds, so an empty params list adds nothing. Each item goes to
        // Attributes or Nodes by its runtime type; other XMLBase kinds are ignored.
        for (int i = list.GetLowerBound(0); i <= list.GetUpperBound(0); i++)
        {
            if (list[i] is Attribute)
                Attributes.Add(list[i] as Attribute);
            if (list[i] is Node)
                Nodes.Add(list[i] as Node);
        }
    }

    /// <summary>
    /// Process the node to string (a proper version of ToString
    /// should be used, since indentation is part of the interface here.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return ToString(0);
    }

    /// <summary>
    /// Writes the node and its children, indented by four spaces per level.
    /// </summary>
    /// <param name="indent">Indentation level</param>
    /// <returns>The node as XML text</returns>
    public string ToString(int indent)
    {
        int i;
        string output = "";
        string attributes = "";

        /* List attributes */
        for (i = 0; i < Attributes.Count; i++)
            attributes = attributes + " " + Attributes[i].ToString();

        /* Print the node */
		if (Nodes.Count == 0)
			output = new string(' ', indent * 4) + "<" + Name + attributes + "/>\n";
		else
		{
			output = new string(' ', indent * 4) + "<" + Name + attributes + ">\n";
			
			for (i = 0; i < Nodes.Count; i++)
				output = output + Nodes[i].ToString(indent + 1);
			
			output = output + new string(' ', indent * 4) +  
				"</" + Name + ">\n";
		}
        return output;
    }
    
    

}
#endregion

#region NodeList
/// <summary>
/// NodeList: Holds a list of child nodes
/// </summary>
class NodeList
{
    /// <summary>
    /// List of nodes
    /// </summary>
    ArrayList items = new ArrayList();    
    
    
    /// <summary>
    /// Add a node to the node array list
    /// </summary>
    /// <param name="Node">Node to add</param>
    /// <returns></returns>
    public int Add(Node Node)
    {
        return items.Add(Node);
    }

    /// <summary>
    /// Merge two nodelists
    /// </summary>
    /// <param name="list">Nodes to merge with this node</param>
    /// <returns>0</returns>
    public int Append(NodeList list)
    {
        for (int i = 0; i < list.Count; i++)
            Add(list[i]);
        return 0;
    }
    
    /// <summary>
    /// Gets the size of the node array list
    /// </summary>
    public int Count
    {
        get
        {
            return items.Count;
        }
    }
        
    /// <summary>
    /// Node list ToString recurses to each child node ::ToString(Indent+1)
    /// (level 2)
    /// </summary>
    /// <param name="indent">typically this is 1 to signify the first
    /// level of indentation</param>
    /// <returns></returns>
    public string ToString(int indent)
    {
        string output = "";
        // Children are written at indent + 2 levels here, one more than Node.ToString uses for its
        // own children.
        for (int i = 0; i < Count; i++)
            output += this[i].ToString(indent + 1);
        return output;
    }
    
    /// <summary>
    /// Gets or sets the node at the specified index
    /// </summary>
    /// <param name="Index">NodeList index</param>
    /// <returns>The node at the index</returns>
    public Node this[int Index]
    {
        get
        {
            return (Node)items[Index];
        }
        set
        {
            items[Index] = value;
        }
    }
    /// <summary>
    /// Gets the node with the specified name, or null if not found
    /// </summary>
    /// <param name="Name">Name of the node to search for</param>
    /// <returns></returns>
    public Node this[string Name]
    {
        get
        {
            int i = IndexOf(Name);
            if (i != -1)
                return (items[i] as Node);
            else
                return null;
        }
        set
        {
            int i = IndexOf(Name);
            if (i != -1)
                items[i] = value;
            else
                Add(value);
        }
    }
    
    /// <summary>
    /// Returns the index of a node with a given name. If none 
    /// exists, -1 is returned.
    /// </summary>
    /// <param name="Name">Name of the node to search for</param>
    /// <returns>index in the node list of the node, or -1 if not found</returns>
    public int IndexOf(string Name)
    {
        int index = -1;
        for (int i = 0; i < items.Count && index == -1; i++)
            if (String.Compare((items[i] as Node).Name, Name, true) == 0)
                index = i;
        return index;
    }

    /// <summary>
    /// Returns true if a specified node name exists in the list
    /// </summary>
    /// <param name="Name">Name of the node to search for</param>
    /// <returns>Returns true if the node with name was found</returns>
    public bool Contains(string Name)
    {
        return IndexOf(Name) != -1;
    }

}
#endregion

/******************************************************************************

    Objects which parse an XML Document

******************************************************************************/

#region FileReader

/// <summary>
/// FileReader: Parses XML text into a Document
/// </summary>
class FileReader
{
    #region Enum

    private enum Type
    {
        Whitespace, Error, EOF,
        CommentStart, CommentEnd,
        HeaderStart, HeaderEnd,
        TagStartOpen, TagStartClose,
        TagEndLeaf, TagEnd,
        Equals, Identifier, StringLiteral
    }
    #endregion

    #region TokenLookup

    /// <summary>
    /// TokenLookup: holds the pairs to match token to type
    /// </summary>
    private class TokenLookup
    {
        public string Text;
        public Type Type;

        public TokenLookup(string text, Type type)
        {
            Text = text; this.Type = type;
        }
    }

    #endregion

    #region TokenLookupList

    /// <summary>
    /// Lookup table for tokens contains a list of token lookups which
    /// maps tokens to token types.
    /// </summary>
    private class TokenLookupList
    {
        ArrayList list;
        public TokenLookupList()
        {
            list = new ArrayList();
        }
        /// <summary>
        /// Adds a token to the lookup list
        /// </summary>
        /// <param name="op"></param>
        public void Add(TokenLookup op)
        {
            list.Add(op);
        }
        /// <summary>
        /// Finds a token lookup in the list by its string code
        /// </summary>
        /// <param name="text">The text code for a token</param>
        /// <returns>The token lookup object (or null is not found)</returns>
        public TokenLookup Find(string text)
        {
            int index = FindIndex(text);
            if (index == -1)
                return null;
            else
                return list[index] as TokenLookup;
        }

        /// <summary>
        /// Finds a token lookup object within the list
        /// </summary>
        /// <param name="text">text key</param>
        /// <returns></returns>
        public int FindIndex(string text)
        {
            int index = -1;

            /* Find the list item */
            for (int i = 0; index == -1 && i < list.Count; i++)
            {
                if (ASCII.EqualsNoCase(text, (list[i] as TokenLookup).Text))
                    index = i;
            }
            /* Return the index if it was found, or -1 if not */
            return index;
        }

        /// <summary>
        /// Counts how many tokens in the lookup list begin with a 
        /// given set of partial characters.
        /// </summary>
        /// <param name="partial">The partial character(s) that are being matched</param>
        /// <returns>The number of matching tokens</returns>
        public int CountThatStartWith(string partial)
        {
            TokenLookup found = null;
            int count = 0;
            // found is never set, so the loop scans the whole table and the count covers every
            // delimiter with this prefix.
            for (int i = 0; found == null && i < list.Count; i++)
                if ((list[i] as TokenLookup).Text.StartsWith(partial, System.StringComparison.OrdinalIgnoreCase))
                    count++;
            return count;
        }
    }

    #endregion

    #region Token
    /// <summary>
    /// Token: holds information about each token found in the table
    /// </summary>
    private class Token
    {
        public string Text;
        public Type Type;
        
        public Token(char ch, Type type)
        {
            Text = ch.ToString();
            this.Type = type;
        }

        public Token(string text, Type type)
        {
            Text = text;
            this.Type = type;
        }

        public Token(TokenLookup lookup)
        {
            Text = lookup.Text;
            this.Type = lookup.Type;
        }
    }

    #endregion

    #region FileStatus

    /// <summary>
    /// FileStatus: Holds file status errors and information to track when an error occurs
    /// when reading the file.
    /// </summary>
    private class FileStatus
    {
        /// <summary>
        /// Error - true or false (and these properties)
        /// </summary>
        public bool Error;

        /// <summary>
        /// Text - none unless there is an error.
        /// </summary>
        public string Text;

        /// <summary>
        /// FileStatus constructor is assigned with no error
        /// </summary>
        public FileStatus()
        {
            Error = false;
            Text = "";
        }

        /// <summary>
        /// FileStatus constructor with an error and an error description
        /// </summary>
        /// <param name="text"></param>
        public FileStatus(string text)
        {
            Error = true;
            Text = text;
        }
            
        /// <summary>
        /// GetErrorName: Puts together an error name
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string getErrorName(Type type)
        {
            switch(type)
            {
                case Type.Equals: return "=";
                case Type.HeaderStart: return "<?";
                case Type.HeaderEnd: return "?>";
                case Type.Identifier: return "Identifier";
                case Type.StringLiteral: return "String Literal";
                case Type.TagEnd: return ">";
                case Type.TagEndLeaf: return "/>";
                case Type.TagStartClose: return "</";
                case Type.TagStartOpen: return "<";
            }
            return type.ToString();
        }

        /// <summary>
        /// mergeTypeCheck: Takes a token and reports an error
        /// if the token type is incorrect
        /// </summary>
        /// <param name="token"></param>
        /// <param name="type"></param>
        public void MergeTypeCheck(Token token, Type type)
        {
            // Only the first error is kept; later mismatches leave Text unchanged.
            if (type != token.Type && !Error)
            {
                Error = true;
                Text = 
                    "Invalid file format.\n" +
                    "The following was expected: " + 
                        getErrorName(type) + "\n"  +
                    "The following was read: " + 
                    token.Text;
            }
        }

        public void MergeWith(FileStatus status)
        {
            // Once an error is recorded, later statuses are ignored, so the earliest error is the
            // one reported.
            if (!Error)
            {
                Error = status.Error;
                Text = status.Text;
            }
        }
    }

    #endregion

    #region Result

    /// <summary>
    /// Result: Holds a file status, a parsed node and a token queue
    /// </summary>
    private class Result
    {
        public FileStatus Status;
        public Node Node;
        public TokenQueue Queue;

        public Result()
        {
            Status = new FileStatus();
        }

    }

    #endregion

    #region TokenQueue

    /// <summary>
    /// TokenQueue: a queue of tokens that returns an EOF token when empty
    /// </summary>
    private class TokenQueue
    {
        private System.Collections.Queue list;

        public TokenQueue()
        {
            Clear();
        }


        public void Clear()
        {
            list = new System.Collections.Queue();
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        public void Enqueue(Token token)
        {
            list.Enqueue(token);
        }
        public Token Dequeue()
        {
            // On an empty queue an EOF token is returned instead of throwing, so the parser meets
            // a type mismatch rather than an exception.
            if (list.Count == 0)
                return new Token("", Type.EOF);
            else
                return list.Dequeue() as Token;
        }

        public Token Peek()
        {
            if (list.Count == 0)
                return new Token("", Type.EOF);
            else
                return list.Peek() as Token;
        }
    }

    #endregion

    #region Members

    /// <summary>
    /// TokenLookup list: Hold a list of existing tokens
    /// </summary>
    private TokenLookupList table;

    /// <summary>
    /// Document: The entire XML document
    /// </summary>
    public Document Document;

    /// <summary>
    /// Error - true if the document could not be parsed
    /// </summary>
    public bool Error;
   
    /// <summary>
    /// Text - if not empty, explains the error
    /// </summary>
    public string ErrorText;

    #endregion

    #region Constructor

    /// <summary>
    /// Initialize the file reader
    /// </summary>
    public FileReader()
    {
        // Placeholder document so Document is never null before Parse is called.
        Document = new Document("");
        table = new TokenLookupList();
        Error = false;
        ErrorText = "";
        loadTable();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Generates an XML lookup table.
    /// </summary>
    private void loadTable()
    {
        table = new TokenLookupList();
        table.Add(new TokenLookup("<?", Type.HeaderStart));
        table.Add(new TokenLookup("?>", Type.HeaderEnd));
        table.Add(new TokenLookup("<!--", Type.CommentStart));
        table.Add(new TokenLookup("-->", Type.CommentEnd));
        table.Add(new TokenLookup("<", Type.TagStartOpen));
        table.Add(new TokenLookup("</", Type.TagStartClose));
        table.Add(new TokenLookup("=", Type.Equals));
        table.Add(new TokenLookup(">", Type.TagEnd));
        table.Add(new TokenLookup("/>", Type.TagEndLeaf));
    }

    /// <summary>
    /// Parses an xml source code string into an XML document
    /// </summary>
    /// <param name="source">XML code as a string</param>
    /// <returns>True if there were no errors</returns>
    public bool Parse(string source)
    {
        return Parse(new System.IO.StringReader(source));
    }

    /// <summary>
    /// Parses an xml source code text reader into an XML document
    /// </summary>
    /// <param name="source">XML code as a TextReader (fileReader will work)</param>
    /// <returns>True if there were no errors</returns>
    public bool Parse(System.IO.TextReader source)
    {
        TokenQueue queue;
        Result build, read;
        FileStatus fileStatus = new FileStatus();
 
        /* Open the file. */
        build = tokenize(source);
        queue = build.Queue;
        fileStatus.MergeWith(build.Status);
        
        read = readNodeRecurse(queue);
        fileStatus.MergeWith(read.Status);
        
        // Even after an error, read.Node is set, so the partial tree is copied into Document and
        // the caller must check the return value.
        this.Document = new Document(read.Node.Name);
        this.Document.Nodes = read.Node.Nodes;
        this.Document.Attributes = read.Node.Attributes;
        Error = fileStatus.Error;
        ErrorText = fileStatus.Text;

        return !Error;
    }
    
    /// <summary>
    /// Reads a node, its attributes and its child nodes from the token queue
    /// </summary>
    /// <param name="tokens">Queue of tokens to read from</param>
    private Result readNodeRecurse(TokenQueue tokens)
    {
        FileStatus fileStatus = new FileStatus();
        Node node;
        Token attribName, attribEquals, attribValue;

        /* Result to return */
        Result result = new Result();

        /* Node token */
        fileStatus.MergeTypeCheck(tokens.Dequeue(), Type.TagStartOpen);
        Token ident = tokens.Dequeue();
        node = new Node(ident.Text);
           
        /* Validate node identifier */
        fileStatus.MergeTypeCheck(ident, Type.Identifier);

        /* Attributes */
        while (!fileStatus.Error && !isAttributeStop(tokens.Peek().Type))
        {
            attribName = tokens.Dequeue();
            // Name, "=" and value are always dequeued as a triple. The type checks after them
            // report the first mismatch found.
            attribEquals = tokens.Dequeue();
            attribValue = tokens.Dequeue();

            fileStatus.MergeTypeCheck(attribName, Type.Identifier);
            fileStatus.MergeTypeCheck(attribEquals, Type.Equals);
            fileStatus.MergeTypeCheck(attribValue, Type.StringLiteral);

            if (!fileStatus.Error)
                node.Attributes.Add(new Attribute(attribName.Text, attribValue.Text));
        }

        /* Node should end now */
        if (!fileStatus.Error)
        {
            switch (tokens.Peek().Type)
            {
                case Type.TagEndLeaf:
                    tokens.Dequeue();
                    break;

                case Type.TagEnd:
                    tokens.Dequeue();
                    // Reads child nodes until "</". An error inside a child stops the loop because
                    // its status is merged.
                    while (!fileStatus.Error && tokens.Peek().Type != Type.TagStartClose)
                    {
                        Result r = readNodeRecurse(tokens);
                        node.Nodes.Add(r.Node);
                        fileStatus.MergeWith(r.Status);
                    }
                    // The closing name is only checked to be an identifier. It is not compared
                    // with the opening name, so "<a></b>" is accepted.
                    fileStatus.MergeTypeCheck(tokens.Dequeue(), Type.TagStartClose);
                    fileStatus.MergeTypeCheck(tokens.Dequeue(), Type.Identifier);
                    fileStatus.MergeTypeCheck(tokens.Dequeue(), Type.TagEnd);
                    break;

                default:
                    // Peek, not Dequeue, because the token is only reported in the error message.
                    fileStatus.MergeTypeCheck(tokens.Peek(), Type.TagEnd);
                    break;
            }
        }

        result.Node = node;
        result.Status = fileStatus;
        return result;      
    }

    /// <summary>
    /// Determines if the parser needs to stop looking for attributes for a node
    /// and is in the "end node" block or at the end of file.
    /// </summary>
    /// <param name="type">Token type to check if a stop is necessary.</param>
    /// <returns>true if the type implicates the endless block or end of file</returns>
    private bool isAttributeStop(Type type)
    {
        switch(type)
        {
            // EOF and "?>" also end the attribute loop. The missing ">" is then reported by the
            // end-of-node check below.
            case Type.EOF:
            case Type.HeaderEnd:
            case Type.TagEndLeaf:
            case Type.TagEnd:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Read a token from the XML file
    /// </summary>
    /// <param name="source">a text file reader</param>
    /// <returns></returns>
    private Token readToken(System.IO.TextReader source)
    {
        string text = "";

        /* Whitespace is returned one character at a time. */
        if (isWhitespace(source.Peek()))
            return new Token(toChar(source.Read()), Type.Whitespace);
        
        /* An identifier token follows standard naming conventions for XML */
        else if (isLetter(source.Peek()))
        {
            while (isIdentifierTail(source.Peek()))
                text += toChar(source.Read());
            
            /* Check for delimiters, which are keywords */
            TokenLookup lookup = table.Find(text);
            if (lookup == null)
                return new Token(text, Type.Identifier);
            else
                return new Token(lookup);
        }
        /* An string literal is a trailing value that follows the equals sign
           in XML tags. */
        else if (toChar(source.Peek()) == '"')
        {
            // Skips the opening quote, which is not part of the literal's text.
            source.Read();
            // Reads up to the closing quote or end of input. The literal cannot contain a raw
            // quote, which is why EncodedValue writes one as an entity.
            while (source.Peek() != -1 && toChar(source.Peek()) != '"')
                text += toChar(source.Read());

            /* String must be trailed by a closing literal */
            if (toChar(source.Peek()) == '"')
            {
                source.Read();
                return new Token(decodeXMLText(text), Type.StringLiteral);
            }
            else
                return new Token(text, Type.Error);            
        }
        /* Anything else is a punctuation or error reserved for the
           delimiter lookup */
        else
        {
            text += toChar(source.Read());

            // Greedy longest match: keeps reading while some delimiter still starts with the text
            // plus the next character. "</" becomes TagStartClose rather than "<" followed by "/",
            // and "<!--" is read whole.
            while (table.CountThatStartWith(text + toChar(source.Peek())) >= 1)
                text += toChar(source.Read());

            TokenLookup lookup = table.Find(text);
            if (lookup == null)
                return new Token(text, Type.Error); 
            else
                return new Token(lookup);
        }
    }

    /// <summary>
    /// Tokenize(source) : TokenLoader that parses an open file and 
    /// generates a queue of tokens for the XML file parser to follow
    /// </summary>
    /// <param name="source">Source file reader</param>
    private Result tokenize(System.IO.TextReader source)
    {
        Token token;
        TokenQueue list = new TokenQueue();
        Result result = new Result();
        
        /* Check for comments and headers, which are ignored. */
        bool comment = false;
        bool header = false;
        
        /* Tokenize reads from the source one token at a time,
           ignoring whitespace (anything spaces, tabs, newlines)
           and comments. */
        while (!result.Status.Error && source.Peek() != -1)
        {
            token = readToken(source);
            switch (token.Type)
            {
                case Type.CommentStart:
                    comment = true;
                    break;
                case Type.CommentEnd:
                    comment = false;
                    break;

                case Type.HeaderStart:
                    header = true;
                    break;
                case Type.HeaderEnd:
                    header = false;
                    break;

                case Type.Error:
                    // Unrecognised text inside a comment or the header is tolerated; anywhere else
                    // it stops tokenizing with an error.
                    if (comment || header)
                        break;
                    else
                        result.Status = new FileStatus(
                            "Could not recognize the following: " + token.Text);
                    break;

                case Type.Whitespace: /* Ignore whitespace */
                    break;

                default:
                    // Tokens inside comments and the header are dropped, so the parser never sees
                    // the "<?xml ...?>" line.
                    if (!comment && !header)
                        list.Enqueue(token);
                    break;
            }
        }

        result.Queue = list;
        return result;
    }

    /// <summary>
    /// Checks if a character code is a letter 
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    private bool isLetter(int code)
    {
        return Char.IsLetter(toChar(code));
    }

    /// <summary>
    /// Checks if a character code is whitespace 
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    private bool isWhitespace(int code)
    {
        return Char.IsWhiteSpace(toChar(code));
    }

    /// <summary>
    /// Checks if a character is a predictable identifier (as defined in the 
    /// version 1.1 XML DTD)
    /// </summary>
    /// <param name="code">Character value to process</param>
    /// <returns></returns>
    private bool isIdentifierTail(int code)
    {
        char ch = toChar(code);
        return Char.IsLetter(ch) || Char.IsNumber(ch) || 
            ch == ':' || ch == '.' ||
            ch == '_' || ch == '-';
    }

    /// <summary>
    /// Generates a character from a character code
    /// </summary>
    /// <param name="code">ASCII character code</param>
    /// <returns></returns>
    private char toChar(long code)
    {
        // Peek and Read return -1 at end of input. It maps to character 0, which matches no
        // whitespace, letter, quote or delimiter.
        if (code <= 0)
            return (char)0;
        try
        {
            return (char)code;
        }
        catch
        {
            return '?';
        }
    }

    /// <summary>
    /// Converts a string of some sort into an integer
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private long toLong(string text)
    {
        try
        {
            return Convert.ToInt64(text);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Converts an encoded string into its literal text value
    /// </summary>
    /// <param name="encoded"></param>
    /// <returns></returns>
    private string decodeXMLText(string encoded)
    {
        string result = "";
        int i, j;

        for (i = 0; i < encoded.Length; )
        {
            // A '&' with no ';' after it anywhere is copied literally.
            if (encoded[i] == '&' &&
                encoded.IndexOf(";", i) != -1)
            {
                j = encoded.IndexOf(";", i);
                string block = encoded.Substring(i, j - i + 1);

                // Named entities are matched case-insensitively. Unknown ones such as "&apos;" are
                // dropped from the result entirely.
                switch (ASCII.LCase(block))
                {
                    case "&quot;": result += "\""; break;
                    case "&amp;": result += "&"; break;
                    case "&lt;": result += "<"; break;
                    case "&gt;": result += ">"; break;
                    default:
                        if (block.StartsWith("&#"))
                        {
                            // Takes the text between "&#" and ";". For "&#233;" that is "233",
                            // giving 'é'. A non-numeric body converts to 0 and so appends
                            // character 0.
                            string number = block.Substring(2, block.Length - 3);
                            result += toChar(toLong(number));
                        }
                        break;
                }
                i += block.Length;
            }
            else
            {
                result += encoded[i];
                i++;
            }
        }
        return result;
    }
    #endregion
}
#endregion
}
