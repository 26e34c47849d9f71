using System;
using System.Collections;

namespace INISettings
{
    /// <summary>
    /// Holds the INIContents a very simple (very) data structure.
    /// Each discrete section is stored as an INIFileSection in an arrayList.
    /// Inherets INILine to keep with the treelike structure.
    /// </summary>
    public class INIContents : INILine
    {
        /// <summary> Stores each INI section as a separate INISection</summary>
        private ArrayList _aryLines = new ArrayList();

        /// <summary> The last section holding keyValue pairs, etc. </summary>
        private INISection    _oLastSection = null;

        private static string NL = Environment.NewLine;

        /// <summary>
        /// Default constructor
        /// </summary>
        protected internal INIContents()
            : base( "", LINE_TYPE_BLANK )
        {
        }

        /// <summary>
        /// Adds a line of data to the INIContents. If it is a section of data,
        /// a new INISection is added manditorily.
        /// </summary>
        /// <param name="line">An INIFormatted line from the INIFile (Unchanged data)</param>
        /// <returns></returns>
        protected internal INILine appendLine(string line) 
        {
            INILine iniLine = null;
            int nLineType = getTypeOfLine( line );
            switch (  nLineType )
            {
                case( LINE_TYPE_SECTION):
                    // A section line starts a new active section; every later comment, blank or
                    // key line goes into it until the next section line.
                    ActiveSection = new INISection( line );
                    ActiveSection.ParentLine = this;
                    // Sections go into the top-level list; their lines are kept inside the
                    // section, not next to it.
                    appendLine( ActiveSection );
                    iniLine = ActiveSection;
                    break;
                case( LINE_TYPE_COMMENT):
                    iniLine = new INILine( line, LINE_TYPE_COMMENT);
                    
                    if(ActiveSection != null)
                    {
                        ActiveSection.addLine( iniLine );
                    }
                    else {
                        // Lines before the first section have no active section and stay at top
                        // level, like a file header.
                        appendLine( iniLine );
                    }
                    break;
                case( LINE_TYPE_BLANK):
                    // Whitespace-only input is stored as an empty blank line, so its spacing is
                    // lost when written.
                    iniLine = new INILine( "", LINE_TYPE_BLANK);
                   
                    if( ActiveSection != null )
                    {
                        ActiveSection.addLine( iniLine );
                    }
                    else {
                        appendLine( iniLine);
                    }
                    break;
                default:
                    iniLine = new INIKey( line );
                    if( ActiveSection == null )
                    {
                        // A key before any section is stored at top level and cannot be found by
                        // section lookups.
                        appendLine( iniLine );
                    }
                    else
                    {
                        ActiveSection.addLine( iniLine );
                    }
                    break;
            }
            return( iniLine );
        }

        /// <summary>
        /// Returns the active section in the INIContents
        /// </summary>
        protected internal INISection ActiveSection
        {
            get{ return( _oLastSection); }
            set{_oLastSection = value;}
        }


        /// <summary>
        /// Converts an INIFile ArrayList of INIData to an IniData array
        /// </summary>
        /// <returns>Returns array of INIData</returns>
        protected internal static INILine[] toArray( ArrayList iniLinesList, 
                                                   bool reverseItems )
        {
            if( iniLinesList == null )
            {
                return( new INILine[0]);
            }
            // The array has the list's size, so filling it from either end covers every slot
            // exactly once.
            INILine[] iniDataArray = new INILine[ iniLinesList.Count ];
            IEnumerator e = iniLinesList.GetEnumerator();
            int step;
            int counter;
            
            if( reverseItems )
            {
                // In reverse mode the first item goes into the last slot; for 3 items the slots
                // are 2, 1, 0.
                counter = iniLinesList.Count-1;
                step = -1;
            }
            else
            {
                counter = 0;
                step = 1;
            }
            while( e.MoveNext() )
            {
                iniDataArray[counter] = (INILine)e.Current;
                counter += step;
            }
            return( iniDataArray );
        }
               
        /// <summary>
        /// Adds a line to contents of the INIFile. It is formatted into the file when it is
        /// written to disk.
        /// </summary>
        protected internal void appendLine(INILine iniLine)
        {
            _aryLines.Add( iniLine ); 
        }

        /// <summary>
        /// Adds an INISection to the INIContents
        /// </summary>
        /// <param name="sectionName">Name of the section, i.e. [sectionName]. May be pre and/or pro qualified with the section name symbols or not.</param>
        /// <returns>INISection </returns>
        protected internal INISection addSection(string sectionName)
        {
            // The newline padding is trimmed away by getTypeOfLine and the LineValue setter, so
            // the stored section header is just "[name]".
            INISection iniSection = (INISection)appendLine( NL + INISection.qualifySectionName(sectionName) + NL );
            return( iniSection );
        }

        /// <summary>
        /// Adds an INISection of lines to the INIContents
        /// </summary>
        /// <param name="sectionName">Name of the section, i.e. [sectionName]. 
        /// May be pre and/or pro qualified with the section name symbols or not.</param>
        /// <param name="contents">Array of lines to add to the INISection (i.e. key = value lines).</param>
        /// <returns>INISection </returns>
        protected internal INISection addSection(string sectionName, string[] contents)
        {
            INISection iniSection = addSection(sectionName);
            
            // Relies on addSection leaving the new section active, so these lines land inside it.
            // Passing null contents throws here, after the section has already been added.
            for( int i = 0; i < contents.Length; i++)
            {
                appendLine( contents[i]);
            }
            return( iniSection);
        }

        /// <summary>
        /// Internal. Gets an INISection given a sectionName. Use INIFile.getKeys( string section )
        /// to access an INISection's contents externally.
        /// </summary>
        /// <param name="sectionName">Section to return. Returns null if it doesn't exist.</param>
        /// <returns>INISection</returns>
        protected internal INISection getINISection( string sectionName )
        {
            IEnumerator e = _aryLines.GetEnumerator();

            if ( !INILine.CaseSensitive )
            {
                // Without case sensitivity both sides are upper-cased; e.g. "Main" matches
                // "[MAIN]".
                sectionName = sectionName.ToUpper();
            }

            while ( e.MoveNext() )
            {
                INILine iniData = (INILine)e.Current;
                
                // Only top-level lines are scanned, and the first section with a matching name
                // wins, so a duplicate section later in the file is never returned.
                if ( iniData.GetLineType == LINE_TYPE_SECTION )
                {
                    INISection iniSection = (INISection)iniData;
                    
                    if ( INILine.CaseSensitive )
                    {
                        if ( iniSection.SectionName.Equals(sectionName) )
                        {
                            return( iniSection );
                        }
                    }
                    else if ( iniSection.SectionName.ToUpper().Equals(sectionName) ) 
                    {
                        return( iniSection );
                    }
                }
            }
            return( null);
        }

        /// <summary>
        /// Internal
        /// </summary>
        /// <returns>All the contents of INIContents (includes comments, blank lines, etc.)</returns>
        protected internal IEnumerator getINIContents()
        {
            return( _aryLines.GetEnumerator() );
        }

        /// <summary>
        /// Internal
        /// </summary>
        /// <returns>The count of all the INILines in INIContents, including blank ones</returns>
        protected internal int getCount()
        {
            return(_aryLines.Count);
        }

        /// <summary>
        /// Internal
        /// </summary>
        /// <returns>An array of all the sections in this INIContents</returns>
        protected internal INILine[] getAllSections()
        {
            ArrayList sectionList = new ArrayList();
            IEnumerator e = _aryLines.GetEnumerator();
            while ( e.MoveNext() )
            {
                INILine data = (INILine)e.Current;
                if ( data.GetLineType == LINE_TYPE_SECTION )
                {
                    sectionList.Add( data );
                }
            } 
            return (toArray( sectionList, false));
        }

        /// <summary>
        /// Remove an INISection from the INIContents.
        /// </summary>
        /// <param name="sectionName">Name of the section to remove</param>
        /// <returns>The removed section. Null if the section does not exist</returns>
        protected internal INISection removeSection(string sectionName)
        {
            INISection iniSection = getINISection( sectionName );
            if ( iniSection != null )
            {
                // Removes that one reference, which takes the section's inner lines with it;
                // ActiveSection is not changed here.
                _aryLines.Remove( iniSection );
            }
            return ( iniSection );
        }
    }
}
