using System;

namespace INISettings
{
    /// <summary>
    /// Contains a line of data of type:
    ///     LINE_TYPE_BLANK         = "";
    ///     LINE_TYPE_COMMENT       = "# Comment";
    ///     LINE_TYPE_SECTION       = "[SectionName]";
    ///     LINE_TYPE_KEY_VALUE     = "Key = Value";
    /// </summary>
    public class INILine 
    {
        /// <summary> The character signifying the start of a comment line (default "#")</summary>
        static char _cComment = '#';

        /// <summary> Whether or not the INIFile is case sensitive (default true) </summary>
        static bool _bCaseSensitive = true;

        /// <summary> Blank or empty. Maybe the last line and/or delimited by parent INISection</summary>
        public const int LINE_TYPE_BLANK     = 0;

        /// <summary> Lines beginning with a comment char # (or what ever char assigned ) /// </summary>
        public const int LINE_TYPE_COMMENT   = 1;

        /// <summary> Lines beginning with a [SectionName] /// </summary>
        public const int LINE_TYPE_SECTION   = 2;

        /// <summary> Line containing "key = value" /// </summary>
        public const int LINE_TYPE_KEY_VALUE = 3;

        /// <summary> The comment data (if any) associated with the INILine /// </summary>
        private string _sComment = "";

        /// <summary> The value of the key / section / comment data</summary>
        private string _sValue = "";

        /// <summary> the type of INILine, blank or comment, section name, specific key value</summary>
        private int    _nType;
 
        /// <summary> The parent of this INILine if any</summary>
        private INILine       _oLineParent = null;

        /// <summary>
        /// Returns the current comment char (default "#")
        /// </summary>
        public static char   CommentChar
        {
            get { return(_cComment);}
            set { _cComment = value; }
        }

        /// <summary>
        /// Returns whether or not string comparison functions are case sensitive (default true).
        /// </summary>
        public static bool    CaseSensitive
        {
            get { return(_bCaseSensitive); }
            set { _bCaseSensitive = value; }
        }

        /// <summary>
        /// If a INIData object is contained within a parent object, the parent will be non-null, otherwise it will be null.
        /// </summary>
        public virtual INILine ParentLine
        {
            get { return(_oLineParent ); }
            set { _oLineParent = value; }
        }

        /// <summary>
        /// Returns the type of INILine
        /// </summary>
        public virtual int    GetLineType
        {
            get { return(_nType); }
        }

        /// <summary>
        /// Value of the INIline
        /// </summary>
        public virtual string LineValue
        {
            set{ _sValue = value.Trim(); }
            get { return(_sValue ); }
        }

        /// <summary>
        /// Gets the associated comment (if any) associated with the INI Line
        /// </summary>
        public virtual string GetLineComment
        {
            get 
            { 
                // An empty or whitespace-only comment returns "" rather than a bare comment
                // character.
                if ( _sComment.Trim().Equals(""))
                {
                    return("");
                }
                // Re-qualifies on read, because the split in the constructor stores the comment
                // without its leading character.
                return( qualifyCommentLine(_sComment));
            }
        }

        protected internal string SetLineComment
        {
            set
            { 
                // Empty or whitespace values are ignored, so this setter can never clear an
                // existing comment.
                if ( !value.Trim().Equals(""))
                {
                    _sComment = qualifyCommentLine(value);
                }
           }
        }

        /// <summary>
        /// Quick way to get both the value and comment within single call.
        /// </summary>
        public virtual string GetLineText
        {
            get 
            { 
                string sLineVal = LineValue;
                string sLineCmt = GetLineComment;

                if ( sLineVal.Equals("") && sLineCmt.Equals(""))
                {
                    return("");
                }
                else if ( sLineCmt.Equals(""))
                {
                    return(sLineVal);
                }
                else if ( sLineVal.Equals(""))
                {
                    return( sLineCmt);
                }
                else
                {
                    // Two tabs separate value and comment, e.g. "a = 1\t\t# note"; re-reading such
                    // a line splits it again on the comment character.
                    return( sLineVal + "\t\t" + sLineCmt);
                }
            }
        }

        /// <summary>
        /// Internal, Use INILine(string lineData, int lineType) for external functionality
        /// </summary>
        protected internal INILine(string line, int lineType)
        {
            // The type is fixed at construction and has no setter, so a line keeps its type even
            // if its value is changed later.
            _nType = lineType;
            if ( GetLineType == LINE_TYPE_BLANK  )
            {
                // Blank lines keep both the value and the comment empty, and the line text is
                // ignored.
                return;
            }
            else if (  GetLineType == LINE_TYPE_COMMENT )
            {
                // Comment lines keep their text only in the comment field, so LineValue stays
                // empty and GetLineText returns just the comment.
                _sComment = line.Trim();
            }
            else
            {
                // Splits on the first comment character only; e.g. "a = 1 # x # y" keeps "a = 1"
                // and " x # y" as the comment.
                string[] aryLine = line.Split( new char[] { CommentChar }, 2 );
                // Goes through the LineValue setter, which trims again; a line that starts with
                // the comment character would leave an empty value here.
                LineValue = aryLine[0].Trim();
                if ( aryLine.Length > 1)
                {
                    _sComment = aryLine[1]; 
                }
            }
        }
 
        /// <summary>
        /// Determines the type of the line of data * SECTION | KEY_VALUE | COMMENT | BLANK.
        /// </summary>
        /// <param name="line">The line of data from the INIFile</param>
        /// <returns>Returns int LINE_TYPE_xxx</returns>
        protected internal int getTypeOfLine( string line )
        {
            
            string  szLine = line.Trim();
            // Order matters: a trimmed line starting with the comment character is a comment even
            // if it contains "[" or "=", and "[" is tested before the empty check.
            if ( szLine.StartsWith( Convert.ToString(CommentChar)))
                return( LINE_TYPE_COMMENT);
            else if ( szLine.StartsWith( "[" ))
                return( LINE_TYPE_SECTION );
            else if ( szLine.Equals( "" ) )
                return( LINE_TYPE_BLANK );
            else 
                return( LINE_TYPE_KEY_VALUE );   
        }

        /// <summary>
        /// Used for adding the comment character to the beginning of the comment line if needed.
        /// </summary>
        /// <param name="lineComment"></param>
        /// <returns>The full comment line, i.e. the comment line with the comment character.</returns>
        public static string qualifyCommentLine( string lineComment )
        {
            string sComment = Convert.ToString( CommentChar );
            lineComment = lineComment.Trim();
            // Only adds the character when it is missing, so calling this twice gives the same
            // result: "x" and "#x" both become "#x" with the default character.
            if ( !lineComment.StartsWith( sComment) )
            {
                lineComment = sComment + lineComment;
            }
            return( lineComment );
        }

        /// <summary>
        /// If the line comment is quailifed with a comment character, the comment character
        /// is removed. Otherwise, the comment is just trimmed.
        /// </summary>
        /// <param name="lineComment"></param>
        /// <returns>An unqualifed line comment, i.e. removes the comment character at the beginning.</returns>
        public static string  unqualifyCommentLine( string lineComment )
        {
            string sComment = Convert.ToString( CommentChar );
            lineComment = lineComment.Trim();
            if ( lineComment.StartsWith( sComment ) )
            {
                // Removes exactly one character; "##x" becomes "#x".
                lineComment = lineComment.Substring(1);
                
            }
            return( lineComment );
        }

        /// <summary>
        /// Compares the lineValue to the local LineValue. Similar checking is performed as in equals( INILine iniLine)
        /// </summary>
        /// <param name="lineValue"></param>
        /// <returns>Returns true if there is an equality, false otherwise</returns>
        public virtual bool equals( string lineValue )
        {
            // Builds a temporary line of this line's own type, so the string is parsed the same
            // way this line was.
            INILine iniLine = new INILine( lineValue, GetLineType);
            return( equals( iniLine ));
        }

        /// <summary>
        /// Compares the checking to see if an INILine is an INIKey. 
        /// INIKey is checked against key and value combination. This is checked only
        /// if both objects are INIKeys. Uses the equals( string lineValue ) to check
        /// if INILine is actually a string.
        /// </summary>
        /// <param name="iniLine"></param>
        /// <returns>Returns true if there is an equality, false otherwise</returns>
        public virtual bool equals( INILine iniLine )
        {
           // Compares only the value text, using ordinal case-sensitive equality no matter what
           // CaseSensitive says.
           if ( LineValue.Equals( iniLine.LineValue ))
           {
               return true;
           }
           else
           {
               return false;
           }
        }

        public virtual bool commentEquals( string cmnt )
        {
            string sComment = Convert.ToString( CommentChar );
            cmnt = cmnt.Trim();
            if ( !cmnt.StartsWith( sComment) )
            {
                // Qualifies first so that "x" and "#x" compare equal to a stored "#x".
                cmnt = sComment + cmnt;
            }
            INILine iniLine = new INILine( cmnt, LINE_TYPE_COMMENT);
            return( commentEquals( iniLine ));
        }

        public virtual bool commentEquals( INILine iniLine )
        {
            if ( iniLine == null )
            {
                return( false );
            }
            // Both sides are re-qualified by GetLineComment, so a missing comment compares equal
            // only to another missing comment.
            return(GetLineComment.Equals( iniLine.GetLineComment))  ;
        }
    }
}
