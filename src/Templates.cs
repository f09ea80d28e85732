/*
 * Maps a language code to a ProgramTemplate built from the matching text resource. Each template
 * is created the first time its property is read and is then kept in a static field for every
 * later read. GetTemplate lowercases the code and returns one of these properties, falling back to
 * the Java template for any code it does not list. No template is built until its property is
 * read, so templates that are never requested never load their resources.
 */
using Flowgorithm.Properties;

namespace Flowgorithm
{
    internal static class Templates
    {
        /// <summary>
        /// One cache slot per property. Each stays null until its property is first read and from
        /// then on holds that single instance for the life of the process.
        /// </summary>
        private static ProgramTemplate templateAda;
        private static ProgramTemplate templateApplescript;
        private static ProgramTemplate templateAutoHotKey;
        private static ProgramTemplate templateBash;
        private static ProgramTemplate templateCPP;
        private static ProgramTemplate templateCSharp;
        private static ProgramTemplate templateExcel;
        private static ProgramTemplate templateFortran;
        private static ProgramTemplate templateGroovy;
        private static ProgramTemplate templateJava;
        private static ProgramTemplate templateJavaScript;
        private static ProgramTemplate templateKotlin;
        private static ProgramTemplate templateLua;
        private static ProgramTemplate templateMATLAB;
        private static ProgramTemplate templateNim;
        private static ProgramTemplate templatePerl;
        private static ProgramTemplate templatePHP;
        private static ProgramTemplate templatePython;
        private static ProgramTemplate templateQB;
        private static ProgramTemplate templateRuby;
        private static ProgramTemplate templateScala;
        private static ProgramTemplate templateSmalltalk;
        private static ProgramTemplate templateSwift;
        private static ProgramTemplate templateTransactSQL;
        private static ProgramTemplate templateTypeScript;
        private static ProgramTemplate templateVBA;
        private static ProgramTemplate templateVBNet;
        private static ProgramTemplate templatePascal;
        private static ProgramTemplate templatePowershell;
        private static ProgramTemplate templateGaddis;
        private static ProgramTemplate templateIBO;  
        
        /// <summary>
        /// Lowercases the code before matching, so "Python", "PYTHON" and "python" all return the
        /// Python template; a null code throws before any match is tried. The keys include symbols,
        /// such as "c++", "c#" and "transact-sql".
        /// </summary>
        public static ProgramTemplate GetTemplate(string code)      
        {
            switch (code.ToLower())
            {
                case "ada": return Ada;
                case "applescript": return Applescript;
                case "autohotkey": return AutoHotKey;
                case "bash": return Bash;
                case "c++": return CPP;
                case "c#": return CSharp;
                case "excel": return Excel;
                case "fortran": return Fortran;
                case "groovy": return Groovy;
                // The "ibo" key leads to the IBO template.
                case "ibo": return IBO;
                case "java": return Java;
                case "javascript": return JavaScript;
                case "kotlin": return Kotlin;
                case "lua": return Lua;
                case "matlab": return MATLAB;
                case "nim": return Nim;
                case "pascal": return Pascal;
                case "perl": return Perl;
                case "php": return PHP;
                case "powershell": return Powershell;
                case "python": return Python;
                // The key is "qbasic", while the backing field and resource use the shorter QB
                // form.
                case "qbasic": return QBasic;
                case "ruby": return Ruby;
                case "scala": return Scala;
                case "smalltalk": return Smalltalk;
                case "swift": return Swift;
                case "transact-sql": return TransactSQL;
                case "typescript": return TypeScript;
                case "vba": return VBA;
                // "vb" selects VBNet; VBA has its own key, "vba".
                case "vb": return VBNet;
                case "gaddis": return Gaddis;
            }
            // An unlisted code, including an empty string, gets the Java template, so this method
            // never returns null.
            return Java; 
        }

        /// <summary>
        /// Reached by the key "bash". The null test means the resource text is turned into a
        /// template on the first read only, and each later read returns that same object.
        /// </summary>
        public static ProgramTemplate Bash
        {
            get
            {
                if (templateBash == null)
                {
                    templateBash = new ProgramTemplate("bash", Resources.Template_Bash);
                }
                return templateBash;
            }

        }

        /// <summary>
        /// Reached by "applescript"; the name given to the template is that same key.
        /// </summary>
        public static ProgramTemplate Applescript
        {
            get
            {
                if (templateApplescript == null)
                {
                    templateApplescript = new ProgramTemplate("applescript", Resources.Template_Applescript);
                }
                return templateApplescript;
            }

        }

        /// <summary>
        /// Reached by "autohotkey", but unlike most templates here its name keeps its capitals,
        /// "AutoHotKey".
        /// </summary>
        public static ProgramTemplate AutoHotKey
        {
            get
            {
                if (templateAutoHotKey == null)
                {
                    templateAutoHotKey = new ProgramTemplate("AutoHotKey", Resources.Template_AutoHotKey);
                }
                return templateAutoHotKey;
            }

        }
        /// <summary>
        /// Returned both for "java" and as the fallback for any code that GetTemplate does not
        /// list.
        /// </summary>
        public static ProgramTemplate Java
        {
            get
            {
                if (templateJava == null)
                {
                    templateJava = new ProgramTemplate("java", Resources.Template_Java);
                }
                return templateJava;
            }

        }
        /// <summary>
        /// Reached by "fortran" and built from Resources.Template_Fortran.
        /// </summary>
        public static ProgramTemplate Fortran
        {
            get
            {
                if (templateFortran == null)
                {
                    templateFortran = new ProgramTemplate("fortran", Resources.Template_Fortran);
                }
                return templateFortran;
            }

        }

        /// <summary>
        /// Reached by "groovy"; the template name is the same lowercase key.
        /// </summary>
        public static ProgramTemplate Groovy
        {
            get
            {
                if (templateGroovy == null)
                {
                    templateGroovy = new ProgramTemplate("groovy", Resources.Template_Groovy);
                }
                return templateGroovy;
            }

        }

        /// <summary>
        /// Reached by "python"; any casing of that word reaches it through GetTemplate.
        /// </summary>
        public static ProgramTemplate Python
        {
            get
            {
                if (templatePython == null)
                {
                    templatePython = new ProgramTemplate("python", Resources.Template_Python);
                }
                return templatePython;
            }

        }

        /// <summary>
        /// Reached by "smalltalk" and built from Resources.Template_Smalltalk.
        /// </summary>
        public static ProgramTemplate Smalltalk
        {
            get
            {
                if (templateSmalltalk == null)
                {
                    templateSmalltalk = new ProgramTemplate("smalltalk", Resources.Template_Smalltalk);
                }
                return templateSmalltalk;
            }

        }

        /// <summary>
        /// Reached by "swift"; the template name is that same key.
        /// </summary>
        public static ProgramTemplate Swift
        {
            get
            {
                if (templateSwift == null)
                {
                    templateSwift = new ProgramTemplate("swift", Resources.Template_Swift);
                }
                return templateSwift;
            }

        }

        /// <summary>
        /// Reached by "perl" and built from Resources.Template_Perl.
        /// </summary>
        public static ProgramTemplate Perl
        {
            get
            {
                if (templatePerl == null)
                {
                    templatePerl = new ProgramTemplate("perl", Resources.Template_Perl);
                }
                return templatePerl;
            }

        }

        /// <summary>
        /// Reached by "pascal"; its field is declared after the VB ones, but lookup depends only on
        /// the switch.
        /// </summary>
        public static ProgramTemplate Pascal
        {
            get
            {
                if (templatePascal == null)
                {
                    templatePascal = new ProgramTemplate("pascal", Resources.Template_Pascal);
                }
                return templatePascal;
            }

        }

        /// <summary>
        /// Reached by "gaddis" and built from Resources.Template_Gaddis.
        /// </summary>
        public static ProgramTemplate Gaddis
        {
            get
            {
                if (templateGaddis == null)
                {
                    templateGaddis = new ProgramTemplate("gaddis", Resources.Template_Gaddis);
                }
                return templateGaddis;
            }

        }

        /// <summary>
        /// Reached by "php"; the name given to the template is lowercase even though the property
        /// is uppercase.
        /// </summary>
        public static ProgramTemplate PHP
        {
            get
            {
                if (templatePHP == null)
                {
                    templatePHP = new ProgramTemplate("php", Resources.Template_PHP);
                }
                return templatePHP;
            }

        }

        /// <summary>
        /// Cached in templateQB and built from Resources.Template_QB, while the template itself is
        /// named "qbasic".
        /// </summary>
        public static ProgramTemplate QBasic
        {
            get
            {
                if (templateQB == null)
                {
                    templateQB = new ProgramTemplate("qbasic", Resources.Template_QB);
                }
                return templateQB;
            }

        }

        /// <summary>
        /// Reached by "vba"; a separate template from VBNet, with its own cache slot.
        /// </summary>
        public static ProgramTemplate VBA
        {
            get
            {
                if (templateVBA == null)
                {
                    templateVBA = new ProgramTemplate("vba", Resources.Template_VBA);
                }
                return templateVBA;
            }

        }

        /// <summary>
        /// Named "vb", the same short key GetTemplate matches.
        /// </summary>
        public static ProgramTemplate VBNet
        {
            get
            {
                if (templateVBNet == null)
                {
                    templateVBNet = new ProgramTemplate("vb", Resources.Template_VBNet);
                }
                return templateVBNet;
            }

        }

        /// <summary>
        /// Named "c#", so the name carries the symbol rather than the property's spelled-out form.
        /// </summary>
        public static ProgramTemplate CSharp
        {
            get
            {
                if (templateCSharp == null)
                {
                    templateCSharp = new ProgramTemplate("c#", Resources.Template_CSharp);
                }
                return templateCSharp;
            }

        }
        /// <summary>
        /// Named "c++"; the property and its field spell it CPP.
        /// </summary>
        public static ProgramTemplate CPP
        {
            get
            {
                if (templateCPP == null)
                {
                    templateCPP = new ProgramTemplate("c++", Resources.Template_CPP);
                }
                return templateCPP;
            }

        }

        /// <summary>
        /// Reached by "javascript"; the resource is Template_Javascript, with a lowercase s.
        /// </summary>
        public static ProgramTemplate JavaScript
        {
            get
            {
                if (templateJavaScript == null)
                {
                    templateJavaScript = new ProgramTemplate("javascript", Resources.Template_Javascript);
                }
                return templateJavaScript;
            }

        }

        /// <summary>
        /// Reached by "kotlin", yet, like AutoHotKey, named with a leading capital, "Kotlin".
        /// </summary>
        public static ProgramTemplate Kotlin
        {
            get
            {
                if (templateKotlin == null)
                {
                    templateKotlin = new ProgramTemplate("Kotlin", Resources.Template_Kotlin);
                }
                return templateKotlin;
            }

        }

        /// <summary>
        /// Reached by "typescript"; the resource is Template_Typescript, with a lowercase s.
        /// </summary>
        public static ProgramTemplate TypeScript
        {
            get
            {
                if (templateTypeScript == null)
                {
                    templateTypeScript = new ProgramTemplate("typescript", Resources.Template_Typescript);
                }
                return templateTypeScript;
            }

        }

        /// <summary>
        /// Reached by "ruby" and built from Resources.Template_Ruby.
        /// </summary>
        public static ProgramTemplate Ruby
        {
            get
            {
                if (templateRuby == null)
                {
                    templateRuby = new ProgramTemplate("ruby", Resources.Template_Ruby);
                }
                return templateRuby;
            }

        }

        /// <summary>
        /// Named "ibo", the same key that GetTemplate matches.
        /// </summary>
        public static ProgramTemplate IBO
        {
            get
            {
                if (templateIBO == null)
                {
                    templateIBO = new ProgramTemplate("ibo", Resources.Template_IBO);
                }
                return templateIBO;
            }
        }

        /// <summary>
        /// Reached by "lua" and built from Resources.Template_Lua.
        /// </summary>
        public static ProgramTemplate Lua
        {
            get
            {
                if (templateLua == null)
                {
                    templateLua = new ProgramTemplate("lua", Resources.Template_Lua);
                }
                return templateLua;
            }

        }

        /// <summary>
        /// Reached by "scala"; the name given to the template is that same key.
        /// </summary>
        public static ProgramTemplate Scala
        {
            get
            {
                if (templateScala == null)
                {
                    templateScala = new ProgramTemplate("scala", Resources.Template_Scala);
                }
                return templateScala;
            }
        }

        /// <summary>
        /// Reached by "powershell" and built from Resources.Template_Powershell.
        /// </summary>
        public static ProgramTemplate Powershell
        {
            get
            {
                if (templatePowershell == null)
                {
                    templatePowershell = new ProgramTemplate("powershell", Resources.Template_Powershell);
                }
                return templatePowershell;
            }

        }

        /// <summary>
        /// Reached by "matlab"; the template name is lowercase although the property is all
        /// capitals.
        /// </summary>
        public static ProgramTemplate MATLAB
        {
            get
            {
                if (templateMATLAB == null)
                {
                    templateMATLAB = new ProgramTemplate("matlab", Resources.Template_MATLAB);
                }
                return templateMATLAB;
            }

        }

        /// <summary>
        /// Reached by "nim" and built from Resources.Template_Nim.
        /// </summary>
        public static ProgramTemplate Nim
        {
            get
            {
                if (templateNim == null)
                {
                    templateNim = new ProgramTemplate("nim", Resources.Template_Nim);
                }
                return templateNim;
            }

        }

        /// <summary>
        /// Reached by "excel" and built from Resources.Template_Excel.
        /// </summary>
        public static ProgramTemplate Excel
        {
            get
            {
                if (templateExcel == null)
                {
                    templateExcel = new ProgramTemplate("excel", Resources.Template_Excel);
                }
                return templateExcel;
            }

        }
        /// <summary>
        /// Named "transact-sql" with a hyphen, while its resource uses an underscore,
        /// Template_Transact_SQL.
        /// </summary>
        public static ProgramTemplate TransactSQL
        {
            get
            {
                if (templateTransactSQL == null)
                {
                    templateTransactSQL = new ProgramTemplate("transact-sql", Resources.Template_Transact_SQL);
                }
                return templateTransactSQL;
            }

        }

        /// <summary>
        /// Reached by "ada", the first key in GetTemplate's switch.
        /// </summary>
        public static ProgramTemplate Ada
        {
            get
            {
                if (templateAda == null)
                {
                    templateAda = new ProgramTemplate("ada", Resources.Template_Ada);
                }
                return templateAda;
            }
        }

    }
}
