/*
 * Parses INI-style language template text into named groups of lines, then derives a few language
 * attributes from them. Load walks the text line by line, tracks the current section, and stores
 * each key's lines as a Group under a "section/key" name. Continuation lines are appended to the
 * last group created. Get looks groups up by section and key, optionally filtering lines by flags.
 * After parsing, setupAttributes fills Keywords, Name, Extension and IsTextRightToLeft from the
 * "Language" section, so these fields are only meaningful after Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Flowgorithm
{
internal class ProgramTemplate : Flowchart.NamedList
{

	public string Key;
	public string[] Keywords;
	public string Name;
	public string Extension;
	public bool IsTextRightToLeft = false;

	public ProgramTemplate()
	{
		Key = "";
		Keywords = new string[]{};
		Name = "";
		Extension = "";
	}

	/// <summary>
	/// Loading clears the list first, so this constructor holds only what iniText defines.
	/// </summary>
	public ProgramTemplate(string code, string iniText)
	{
		this.Key = code;
		Load(new StringReader(iniText));
	}

	/// <summary>
	/// Lookups that find nothing yield a fresh empty Group rather than null, so callers can read
	/// Count, Text or TextToInt without null checks.
	/// </summary>
	public override object NullValue
	{
		get
		{
			return new Group();
		}
	}

	public override object NotFound(string name)
	{
		return new Group();
	}

	public int Add(string section, string key, Group value)
	{
		return Add(getName(section, key), value);
	}

	/// <summary>
	/// Section and key are trimmed and joined with a slash, so "[Language]" plus " Name " is stored
	/// as "Language/Name".
	/// </summary>
	private string getName(string section, string key)
	{
		return section.Trim() + "/" + key.Trim();
	}

	/// <summary>
	/// A missing entry returns a new empty Group whose Text is "" and whose TextToInt is 0.
	/// </summary>
	public Group Get(string section, string key)
	{
		Group value;
		string name = getName(section, key);
		if (Contains(name))
		{
			value = this[name] as Group;
		}
		else
		{
			value = new Group();
		}
		return value;
	}

	/// <summary>
	/// Returns a new Group holding only the lines whose Flags string passes flags.HasFlags; the
	/// stored group is left unchanged.
	/// </summary>
	public Group Get(string section, string key, CodeFlags flags)
	{
		Group value;
		Group temp = new Group();
		var loopTo = (value = Get(section, key)).Count;
		for (int i = 0; i < loopTo; i++)
		{
			if (flags.HasFlags(value[i].Flags))
			{
				temp.Add(value[i]);
			}
		}

		return temp;
	}

	public void Load(TextReader reader)
	{
		// Keys that come before any section header fall under "Language".
		string line, key, section = "Language";
		int index;
		Group value = new Group();
		Clear();

		line = reader.ReadLine();
		while (line != null)
		{

			line = line.Trim();
			index = line.IndexOf('=');

			if (line.Length == 0 || line.StartsWith(";"))
			{
				// ignored line
			}
			else if (line.StartsWith("["))
			{
				// Strips the first and last characters, assuming the header ends with ']'.
				section = line.Substring(1, line.Length - 2);
			}
			else if (index == 0)
			{
				// A line starting with '=' continues the previous key: value is the same object
				// already stored, so appending here extends the stored group. Before any key, such
				// lines go to an unstored group and are lost.
				value.Add(new Line(line.Substring(1)));
			}
			else if (index >= 1)
			{
				// A fresh Group is needed per key; reusing the old one would merge this key's
				// lines into the previous key.
				value = new Group();
				value.Add(new Line(line.Substring(index + 1)));
				key = line.Substring(0, index);
				Add(section, key, value);
			}

			line = reader.ReadLine();

		}

		setupAttributes();
	}

	/// <summary>
	/// Example: "Keywords=if, else" followed by "=while" gives Keywords ["if", "else", "while"],
	/// with Conflicts entries appended after them.
	/// </summary>
	private void setupAttributes()
	{
		ArrayList keywords = new ArrayList();
		Group group;
		Group context = Get("Language", "Keywords");
		string type;
		string[] temp;

		for (int i = 0, loopTo = context.Count - 1; i <= loopTo; i++)
		{
			temp = context[i].Text.Split(',');
			keywords.AddRange(temp);
		}

		context = Get("Language", "Conflicts");
		for (int i = 0, loopTo1 = context.Count - 1; i <= loopTo1; i++)
		{
			temp = context[i].Text.Split(',');
			keywords.AddRange(temp);
		}

		Keywords = new string[keywords.Count];
		for (int i = 0, loopTo2 = keywords.Count - 1; i <= loopTo2; i++)
		{
			Keywords[i] = keywords[i].ToString().Trim();
		}

		group = Get("Language", "Name");
		Name = group.Text;

		group = Get("Language", "Extension");
		Extension = group.Text;

		// Only the first line of Direction is read, and it is compared ignoring case.
		group = Get("Language", "Direction");
		type = group.Text.ToLower();
		IsTextRightToLeft = ASCII.EqualsNoCase(type, "right-to-left");
	}

	public class Line
	{
		public int Indent;
		public string Text;
		public string Flags;

		public Line()
		{
			Indent = 0;
			Text = "";
			Flags = "";
		}

		/// <summary>
		/// "print x|flagA" gives Text "print x" and Flags "flagA"; "x|f|2" also sets Indent 2; any
		/// other count of '|' keeps the whole trimmed line as Text.
		/// </summary>
		public Line(string line)
		{
			string[] files = line.Split('|');
			switch (files.Length)
			{
				case 2:
					{
						Text = files[0].Trim();
						Flags = files[1].Trim();
						Indent = 0;
						break;
					}

				case 3:
					{
						Text = files[0].Trim();
						Flags = files[1].Trim();
						Indent = toInt(files[2]);
						break;
					}

				default:
					{
						Text = line.Trim();
						Flags = "";
						Indent = 0;
						break;
					}
			}
		}

		/// <summary>
		/// Text that is not a valid integer yields 0 instead of throwing.
		/// </summary>
		private int toInt(string str)
		{
			int value;
			if (!int.TryParse(str, out value))
			{
				value = 0;
			}
			return value;
		}

		public int TextToInt
		{
			get
			{
				return toInt(Text);
			}
		}
	}

	public class Group
	{
		private ArrayList list;

		public Group()
		{
			list = new ArrayList();
		}

		public Group(string line)
		{
			list = new ArrayList();
			Add(new Line(line));
		}

		public int Count
		{
			get
			{
				return list.Count;
			}
		}

		public Line this[int index]
		{
			get
			{
				return list[index] as Line;
			}


			set
			{
				list[index] = value;
			}
		}

		public void Add(Line item)
		{
			list.Add(item);
		}

		/// <summary>
		/// Group values read only their first line; later lines matter only to callers that index
		/// them.
		/// </summary>
		public string Text
		{
			get
			{
				if (Count >= 1)
				{
					return this[0].Text;
				}
				else
				{
					return "";
				}
			}
		}

		public int TextToInt
		{
			get
			{
				if (Count >= 1)
				{
					return this[0].TextToInt;
				}
				else
				{
					return 0;
				}
			}
		}

		public bool TextToBoolean
		{
			get
			{
				// Only "true", in any letter case, counts as true; anything else, including an
				// empty group, is false.
				return Text.ToLower() == "true";
			}
		}

		public Exp.BaseType TextToType()
		{
			return TextToType(Exp.BaseType.None);
		}

		/// <summary>
		/// Unrecognised or missing names fall back to defaultType, which the parameterless overload
		/// sets to None.
		/// </summary>
		public Exp.BaseType TextToType(Exp.BaseType defaultType)
		{
			Exp.BaseType value;
			switch (ASCII.LCase(Text.ToLower()))
			{
				case "string":
					{
						value = Exp.BaseType.String;
						break;
					}

				case "integer":
					{
						value = Exp.BaseType.Integer;
						break;
					}

				case "real":
					{
						value = Exp.BaseType.Real;
						break;
					}

				case "boolean":
					{
						value = Exp.BaseType.Boolean;
						break;
					}

				case "none":
					{
						value = Exp.BaseType.None;
						break;
					}

				default:
					{
						value = defaultType;
						break;
					}
			}

			return value;
		}
	}
}
}
