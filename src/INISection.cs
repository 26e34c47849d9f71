using System;
using System.Collections;

namespace INISettings
{
    /// <summary>
    /// Represents a section of an INI File, including all lines of data within that section.
    /// Accessors include addKey, addLine, addBlankLine, addCommentLine, removeKey, getKeys,
    /// getINIKeys, getINILines, getKeyValues, and getINIKey.
    /// </summary>
    public class INISection : INILine
    {

        /// <summary> All the data within the Section</summary>
        private ArrayList _aryLines = new ArrayList();

        /// <summary> Internal, Use INIFile.getValue(string), instead.</summary>
        protected internal INISection( string sectionName)
            : base( qualifySectionName( sectionName ), LINE_TYPE_SECTION ) 
        {
        }
        
        /// <summary>
        /// Adds a Key = Value item to the end of a section. There can be more than one of these, also duplicates.
        /// </summary>
        /// <param name="key">The key part of a key = value line</param>
        /// <param name="keyValue">The value part of a key = value line</param>
        protected internal void addKey( string key, string keyValue )
        {
            // Adds a line without checking for an existing key, so calling it again makes a
            // duplicate.
            INIKey iniKey = new INIKey( key + " = " + keyValue );
            addLine( iniKey );
        }

        /// <summary>
        /// Adds a line of content within specific sections, (maybe these lines shouldn't be allowed even)
        /// </summary>
        /// <param name="iniLine">Adds a line within a section of data. Can be Key=Value, #Comments or [SectionNames].</param>
        protected internal void addLine( INILine iniLine ) 
        {
            // Sets the parent so a line can find its section; the top-level lines in INIContents
            // get no parent.
            iniLine.ParentLine = this;
            _aryLines.Add( iniLine);
        }

        /// <summary>
        /// Adds a comment to a section within the ini file. lines must start with a comment character (i.e. #).
        /// </summary>
        /// <param name="line">$Comment string</param>
        protected internal void addCommentLine( string line )
        {
             line = line.Trim();
            line = INILine.qualifyCommentLine( line );
            INILine iniLine = new INILine( line, LINE_TYPE_COMMENT );
            addLine( iniLine );
        }

        /// <summary>
        /// Adds a blank line to a section for cosmetic reasons.
        /// </summary>
        protected internal void addBlankLine()
        {
            INILine   iniLine = new INILine( "", LINE_TYPE_BLANK );
            addLine( iniLine );
        }

        /// <summary>
        /// Removes the Key = Value within the section. Can accept any text before
        /// the equals sign.
        /// </summary>
        /// <param name="key">Part before the equals to remove</param>
        /// <returns></returns>
        protected internal INIKey removeKey( string key)
        {
            INIKey iniKey = getINIKey( key );
            if (iniKey != null)
            {
                // Removes only the first matching key; duplicates stay.
                _aryLines.Remove(iniKey);
            }
            return (iniKey);
        }
    
        /// <summary>
        /// Returns the keys only as an array of strings.
        /// </summary>
        /// <returns>string array of keys</returns>
        public string[] getKeys()
        {
            INILine[] aryLines = getINIKeys();
            string[]  aryKeys = new string[aryLines.Length];
            for ( int i = 0; i < aryLines.Length;i++)
            {
                INIKey key = (INIKey)aryLines[i];
                aryKeys[i] = key.GetKey;
            }
            return( aryKeys );
        }

        /// <summary>
        /// Returns just the keys in a block. No comments, no blank lines, etc.
        /// </summary>
        /// <returns>An array of INIKeys</returns>
        public INILine[] getINIKeys()
        {
            ArrayList keyList = new ArrayList();
            IEnumerator e = _aryLines.GetEnumerator();
            while ( e.MoveNext() )
            {
                INILine data = (INILine)e.Current;
                if ( data.GetLineType == LINE_TYPE_KEY_VALUE  )
                {
                    keyList.Add( data );
                }
            } 
            return (INIContents.toArray( keyList, false));
        }

        /// <summary>
        /// Gets the entire set of lines withih a section as INILines
        /// </summary>
        /// <returns>An array of INILines</returns>
        public INILine[] getINILines()
		{
			INILine[] aryLines = new INILine[_aryLines.Count];
			IEnumerator e = _aryLines.GetEnumerator();

            int i = 0;
			while ( e.MoveNext() )
			{
				aryLines[i] = (INILine)e.Current;
				i++;
			}
			return( aryLines );
		}

        /// <summary>
        /// Gets all the VALUES of the keys within a section.
        /// </summary>
        /// <returns>String array of keys</returns>
        public string[] getKeyValues()
        {
            ArrayList keyList = new ArrayList();
            IEnumerator e = _aryLines.GetEnumerator();
            INILine iniLine;

            while ( e.MoveNext() )
            {
                iniLine = (INILine)e.Current;
                if ( iniLine.GetLineType == LINE_TYPE_KEY_VALUE  )
                {
                    keyList.Add( iniLine );
                }
            } 
            
            string[] stringArray = new string[keyList.Count];
            e = keyList.GetEnumerator();
            int i = 0;

            while( e.MoveNext() )
            {
                stringArray[i] = ((INIKey)e.Current).GetValue;
                i++;
            }
            return stringArray;
        }

        /// <summary>
        /// Returns the INIKey Object so we can do manual operations on it as well, like get the 
        /// comments etc. INIKey is a subclass of INILine.
        /// </summary>
        /// <param name="key">The key in the section to search for</param>
        /// <returns>The INIKey Object if found for the Key specified. Null otherwise.</returns>
        public INIKey getINIKey( string key )
        {
            IEnumerator e = _aryLines.GetEnumerator();
            
            // Case handling matches getINISection; keys compare on trimmed text, so "A " and "a"
            // match when case-insensitive.
            if ( !INILine.CaseSensitive )
            {
                key = key.ToUpper();
            }

            while ( e.MoveNext() )
            {
                INILine iniLine = (INILine)e.Current;
                
                if ( iniLine.GetLineType == LINE_TYPE_KEY_VALUE  )
                {
                    INIKey iniKey = (INIKey)iniLine;
                    if ( INILine.CaseSensitive )
                    {
                        if ( iniKey.GetKey.Equals( key ) )
                        {
                            return( iniKey );
                        }
                    }
                    else if ( iniKey.GetKey.ToUpper().Equals( key  ) )
                    {
                            return( iniKey ); 
                    }
                }
            }
            return( null);
        }

        /// <summary>
        /// Fully qualified section name would be a section header with the open and / or closed
        /// angle brackets : <CODE>[SectionName]</CODE>. This is the same value which is stored as
        /// the <see cref="INISection.LineValue"> base class value </see>
        /// </summary>
        public string GetQualifiedSectionName
        {
            // LineValue is already qualified, so qualifying again changes nothing.
            get { return( qualifySectionName( base.LineValue)); }
        }

        /// <summary>
        /// This is a easy to use method to ensure get the required square brackets in a section
        /// name that is required in a formatted INI file.
        /// </summary>
        /// <returns>A fully qualifed sectionName INI section name. Putting a section name in this
        /// format when creating an INISection isn't even necessary. It wil qualify it itself.</returns>
        public static string qualifySectionName(string name)
        {
            name = name.Trim();

            if ( !name.StartsWith("["))
            {
                name = "[" + name;
            }
             
            if ( !name.EndsWith("]"))
            {
                name += "]";
            }
            
            return( name );
        }

        /// <summary>
        /// Unqualifies a section name without actually setting the value of it. It just parses
        /// the string and returns it without the square brackets.
        /// </summary>
        /// <param name="name">Section name, will handle calls like [section1],  section1, [section1        
        /// , and section1 ]</param>
        /// <returns></returns>
        public static string unqualifySectionName( string name)
        {
            name = name.Trim();
            if ( name.StartsWith("["))
            {
                name = name.Substring(1);
            }
             
            if ( name.EndsWith("]"))
            {
                // Drops one "]" at the end; "[a]]" gives "a]".
                name = name.Substring(0, name.Length-1);
            }
            return(name);
        }

        /// <summary>
        /// Gets or sets the INISection value. i.e. what you really want to set, if you're trying to
        /// write and INISection.
        /// </summary>
        protected internal string SectionName
        {
            get
            {
                return( unqualifySectionName( base.LineValue ));
            }
            set 
            {
                // Stored with its brackets, as a section line is written; SectionName removes them
                // on read.
                base.LineValue = qualifySectionName( value );
            }
        }
        
        /// <summary>
        /// Same as Get Section Name. I only use this so I can do a stringized build of the
        /// section name for given properties which are exposed at a higher level like
        /// GetSectionNameProperty, etc.
        /// </summary>
        public string GetSectionName
        {
            get{ return( SectionName ); }
        }

        /// <summary>
        /// <see cref="getValue( string, string)"/>
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected internal string getValue(string key)
        {
            return( getValue( key, ""));
        }
             
        /// <summary>
        /// Will default value to the defaultValue if key does not exist, Otherwise, operates
        /// like getValue( string key).
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        protected internal string getValue(string key, string defaultValue)
        {
            INIKey iniKey = getINIKey( key );
            if (iniKey == null)
            {
                // A null or empty default adds nothing and is passed straight back to the caller.
                if (defaultValue != null )
                {
                    if ( !defaultValue.Equals(""))
                        addKey(key, defaultValue);
                }
                return (defaultValue);
            }
            return (iniKey.GetValue);
        }

        /// <summary>
        /// Sets a value for a specific key. If the value does not exist, but the section isn't
        /// null, the key is also added to the section and the value is applied.
        /// </summary>
        /// <param name="key">The key to set the value for</param>
        /// <param name="keyValue">The value of the key</param>
        protected internal void setValue( string key, string keyValue )
        {
            INIKey iniKey = getINIKey( key );
            if ( iniKey == null)
            {
                addKey( key, keyValue );
            }
            else 
            {
                iniKey.setValue( keyValue );
                iniKey = null;
            }
        }

        /// <summary>
        /// Sets the entire content of the section. All instances of the INISection class have
        /// empty content, so use addKey etc. to add stuff to the section. with this call,
        /// one just passes the lines of data, and if there is a parent object and they match
        /// the format requirements of an ini file, they are added to the section.
        /// </summary>
        /// <param name="lines"> String Array of data to add, e.g. comments, key-value-pairs, blank lines</param>
        /// <param name="replace"> True if you want to replace all of the lines for the Section</param>
        protected internal void setValue( string[] lines, bool replace )
        {
            if ( replace )
            {
                // Drops the old lines, including comments and blank lines, not just the keys.
                _aryLines = null;
            }
            if ( _aryLines == null )
            {
                _aryLines = new ArrayList();
            }

            // Lines are parsed through the parent contents with this section made active, so each
            // one is classified the same way as when the file is read. A section line in the input
            // starts a new top-level section instead of staying in this one.
            if ( ParentLine != null && ParentLine is INIContents )
            {
                INIContents iniContents = (INIContents)ParentLine;
                // Leaves this section active afterwards, so later appended lines also go into it.
                iniContents.ActiveSection = this;

                for ( int i = 0; i < lines.Length; i++ )
                {
                    iniContents.appendLine( lines[i] );
                }
            }
        }
        /// <summary>
        /// Comparitor against a string, use with caution, compares iniSection to a string,
        /// if shouldn't ever be true ever ever. </summary>
        /// <param name="sectionName">The name of section to compare with INISection</param>
        /// <returns></returns>
        public override bool equals( string sectionName)
        {
            INISection iniSection = new INISection(sectionName );
            // Calls object.Equals, not the overridden equals, so this compares references and a
            // freshly made section always gives false.
            return( Equals( iniSection ));
        }

        /// <summary>
        /// Checks all the lines in the content of the INISection. Checks if the 
        /// sections are equal with the same content in the same order and exactly equal.
        /// </summary>
        /// <param name="iniLine"></param>
        /// <returns></returns>
        public override bool equals( INILine iniLine )
        {
            // Compares names case-sensitively and ignores content.
            if ( iniLine is INISection && SectionName.Equals( ((INISection)iniLine).SectionName ))
            {
                return( true );
            }
            return( false );
        }
    }
}
