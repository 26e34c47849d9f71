using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Runtime.CompilerServices;

/// <summary>
/// Declared outside the namespace, so callers reach the handler type without the INISettings
/// prefix.
/// </summary>
public delegate void INIFileChangedHandler( object sender, INISettings.INIFileEventArgs e);

namespace INISettings
{
    /// <summary>
    /// Represents an INIFile. Instantiate using default constructor or and an actual initialization filename (full path).
    /// Delagates events for when the file is modified or changed.
    /// Usage:
    ///     INIFile ini = new INIFile();
    ///     ini.INIFileName = "test.txt";
    /// </summary>
    public class INIFile 
    {
        // In the actual file.
       private static string      NL = Environment.NewLine;

        /// <summary> 
        /// Ini File Header. The string that gets written in the ini file when
        /// the file is created or updated * created.
        /// "Use " + CommentChar + " to create an inline comment." + 
        /// NL +NL+NL+NL+NL
        /// </summary>
        private static string _sHeader = 
										CommentChar + " Use '" + CommentChar + "' to create an inline comment." + 
										NL+NL+NL+NL+NL;

        /// <summary> The event handler that handles when an ini file is actually Modifed</summary>
        private INIFileChangedHandler _iniFileChanged = null;

        /// <summary> 
        /// The Full path and name of the INIFile to manage.
        /// Assigned using the INIFile.INIFileName constructor property. 
        /// </summary>
        private string             _sFileName = "";

        /// <summary>
        /// Whether the file is cached since the last read / creation, and whether
        /// it that file is the very last file written, or whether it is the same
        /// file as it was before it was read.
        /// </summary>
        private bool               _bIsDirty = false;

        /// <summary>
        /// Whether or not to cache the INIFile locally, or at least save the data
        /// written to disk in memory so you don't have to read the INIFile into memory
        /// each time you have to access the file. This also provides an overall INIFile
        /// structure instead of a mass of data. Using INIContents.getINIContents() will
        /// return an array of all the lines. INIFile.getKeys, getValue, deleteKey etc. 
        /// all will work as aere normally as with actual files on disk without having
        /// to cache the file.
        /// </summary>
        private bool              _bCacheFile = true;

        /// <summary>
        /// Holds the content of the ini file. The file is parsed by INIFile and stored in
        /// INIContents using an arraylist. INIContents is a very simple structure. Satisfies
        /// 99% of our needs as far as caching the full INIContents of the ini file. Reading
        /// and / or writing methods are relegated to the INIFile class.
        /// </summary>
        private INIContents        _oINIContents = null;

        /// <summary> An instance of the INIFileChange event to send out, when valid, e.g. there is actual file change. </summary>
        private INIFileEventArgs   _oINIEventArgs;


        /// <summary>
        /// Default contructor for INIFile Object. Caches file by default.
        /// </summary>
        public INIFile()
            : base()
        {
        }

        /// <summary>
        /// Overloaded contructor for INIFile Object. Caches file by default.
        /// </summary>
        /// <param name="fileName">The ini file to be read and parsed by the instantiated object.</param>
        public INIFile( string fileName )
            :this()
        {
            INIFileName = fileName;
        }

        /// <summary>
        /// Overloaded Contructor for INIFile. Caches file by default.
        /// </summary>
        /// <param name="fileName">The ini file to be read and parsed by the instantiated object.</param>
        /// <param name="cacheFile">Whether or not to cache the ini file into memory versus reading the file every time vs. copying the ini file into memory.</param>
        public INIFile( string fileName, bool cacheFile )
            : this()
        {
            CacheFile = cacheFile;
            INIFileName = fileName;
        }

        /// <summary>
        /// Fired when the actual file is changed, i.e. getValue did not find a value, setValue was called, 
        /// setSection was called, or deleteKey / deleteValue is called.
        /// </summary>
        public event INIFileChangedHandler INIFileChanged
        {
            // Synchronized accessors lock on this instance while handlers are added or removed;
            // raising the event does not take that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _iniFileChanged += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _iniFileChanged -= value;
            }
        }
        
       
        /// <summary>
        /// Fired when an actual file change is detected.
        /// </summary>
        protected internal virtual void fireINIFileUpdated( INIFileEventArgs e ) 
        {
            // Reads the field twice, so a handler removed between the check and the call on
            // another thread can still leave a null reference to invoke.
            if ( _iniFileChanged != null)
            {
                _iniFileChanged( this, e );
            }
        }
        
        /// <summary>
        /// Whether to cache the INIFile into local memory versus reading / writing a
        /// file every time.
        /// </summary>
        public bool CacheFile
        {
            get { return( _bCacheFile ); }
            set
            {
                _bCacheFile = value;
                // Turning caching on loads the file right away, but only when nothing is cached
                // yet.
                if ( CacheFile && _oINIContents == null )
                {
                    readINIFile();
                }
            }
        }

        /// <summary>
        /// Static and forwarded to INILine, so it affects every INIFile in the process, not just
        /// this instance.
        /// </summary>
        public static bool CaseSensitive
        {
            get{ return( INILine.CaseSensitive); }
            set{ INILine.CaseSensitive = value; }
        }
        /// <summary>
        /// Used to gain access using the Standard Notation COMMENTCHAR + COMMENT.
        /// Default is #. Recommend you do not use a different COMMENTCHAR to remain std.
        /// </summary>
        public static char CommentChar
        {
            get{ return( INILine.CommentChar); }
            // Also static and global; the header was already built with the comment character in
            // place when the class was set up, so changing it later does not change the header
            // text.
            set{ INILine.CommentChar = value;}
        }

        /// <summary>
        /// Used to get the path and name of the INIFile. Also used to initialize INIFile and force it to parse the file.
        /// </summary>
        public string INIFileName
        {
            set 
            { 
                // Calls Trim before the null check, so a null file name throws here.
                _sFileName = value.Trim();
                if ( _sFileName !=null && !_sFileName.Equals("") )
                {
                    // When caching is off, the name is only stored; each operation reads the file
                    // on demand through initCache.
                    if ( CacheFile )
                    {
                        readINIFile();
                    }
                }
            }
            get{ return( _sFileName); }
        }

        /// <summary>
        /// Special header for the INIFile which gets written to file when
        /// the file is created.
        /// </summary>
        public static string INIHeader
        {
            get{ return( _sHeader); }
            set{ _sHeader = value;}
        }

        /// <summary>
        /// Initializes an instance of the INIFileEventArgs
        /// </summary>
        /// <param name="iniLine">The line of data which was changed</param>
        /// <param name="deleted">True if the line was deleted, false otherwise (e.g. added or changed)</param>
        private void initINIEventArgs( INILine iniLine, bool deleted)
        {
             _oINIEventArgs = new INIFileEventArgs();
            // The event arguments are kept in a field and reused by updateFile, so they must be
            // set before each updateFile call that should raise the event.
            _oINIEventArgs.setINILine( iniLine, deleted);
        }

        /// <summary>
        /// Creates the actual ini contents on File.
        /// </summary>
        /// <returns>
        /// The writer appending to the ini file.
        /// </returns>
        private StreamWriter createINIFile( bool recreate)
        {
            string sHead = "";
            sHead = getHeaderLines(recreate);
            
            StreamWriter sw;
            // Opens in append mode with UTF-8 encoding and no byte order mark.
            sw = new StreamWriter( INIFileName, true, new UTF8Encoding( false ));
            if ( !sHead.Equals("") )
            {
                sw.WriteLine( sHead );
            }
              return( sw );
        }

        /// <summary>
        /// Gets the Header which gets written to the File when it is created (i.e. initialized).
        /// </summary>
        /// <returns>string INIFileHeader</returns>
        private string getHeaderLines( bool recreate)
        {
            string sHeader = "";

            // When rewriting, the old file is deleted first so the append-mode writer starts from
            // an empty file.
            if ( recreate && File.Exists(INIFileName) )
            {
                File.Delete( INIFileName );
                // On a rewrite the header is written only when nothing is cached; with cached
                // contents, any header comments come from the cached top-level lines.
                if ( _oINIContents == null )
                {
                    sHeader = INIHeader;    
                }
            }

            else if( !File.Exists( INIFileName) )
            {
                sHeader = INIHeader;
            }
            return( sHeader );
        }

        /// <summary>
        /// Reads the INIFIle from disk if the file exists, otherwise it creates it
        /// using the INIFileHeader and opens it up so it can add stray lines to this
        /// file therafter.
        /// </summary>
        /// <returns>True if the file was created, false if it existed from before (and has now been read)</returns>
        public bool readINIFile()
        {
            StreamReader sr = null;
            bool bFileCreated = false;
            
            try 
            {
                // An empty name reads nothing and keeps the current cache.
                if ( INIFileName.Equals("") )
                {
                    return( false );
                }
                // The cache is dropped before reading, so a failed read leaves empty or partial
                // contents, not the old ones.
                clearCache();

                _oINIContents = new INIContents();

                // A missing file is created with just the header and then read back, so the header
                // comment becomes the first cached line.
                if (!File.Exists( INIFileName ))
                {
                    StreamWriter sw;
                    sw = createINIFile(false);
                    sw.Close();
                    bFileCreated = true;
                }
                
                string sLine = "";

                sr = new StreamReader( INIFileName, Encoding.UTF8);
                while (( sLine = sr.ReadLine() ) != null)
                {
                     _oINIContents.appendLine( sLine );
                }
            } 
            catch ( Exception exc )
            {
                outputExc( exc.Message, exc.StackTrace ); 
                // Rethrows with "throw exc", which resets the stack trace to this method.
                throw( exc ); 
            }
            finally
            {
                if ( sr != null)
                {
                    sr.Close();
                }
            }
            return( bFileCreated );
        }
        
        /// <summary>
        /// Recreates the INIFile using the INIContents which are assigned. Performs no
        /// data testing *YET*. If this is incorrect, things can go wild.
        /// </summary>
        /// <returns></returns>
        private bool writeINIFile( )
        {

            StreamWriter sw = null;
            bool bCreated = false;
            IEnumerator e;
            INILine iniLine;
            INILine[] iniLines;

            // No INITContents for this class
            if ( _oINIContents == null )
            {
                return bCreated;
            }

            try 
            {
                e = _oINIContents.getINIContents();
                // Writes only what was read or changed in memory, rewriting the whole file;
                // changes made on disk since the last read are lost.
                sw = createINIFile(true);

                if ( sw == null )
                {
                    return( bCreated );
                }

                // Each Block will be demarcated by an empty line
                while ( e.MoveNext() )
                {
                    iniLine = (INILine)e.Current;
                    // Writes the section header or top-level line, and for sections its inner
                    // lines follow right after, in stored order.
                    sw.WriteLine( iniLine.GetLineText );
                    
                    if ( iniLine.GetLineType == INILine.LINE_TYPE_SECTION )
                    {
                        iniLines = ((INISection)iniLine).getINILines();
                        for ( int i = 0; i < iniLines.Length; i++ )
                        {    
                            sw.WriteLine( iniLines[i].GetLineText);
                        }
                    }
                }
                // Without caching, the in-memory copy is dropped after each write, so the next
                // call reads the file again.
                resetCache();
                setDirty( false);
                bCreated = true;
            } 
            catch ( IOException ioe )
            {
                outputExc( ioe.Message, ioe.StackTrace);
                // Write failures are passed on to the caller; the dirty flag then stays set.
                throw;
            }
            catch ( Exception exc )
            { 
                outputExc( exc.Message, exc.StackTrace); 
                throw;
            }
            finally
            {
                if ( sw!= null)
                {
                    sw.Close();
                }
            }
            return( bCreated );
        }

        
        /// <summary>
        /// A mean way to update the file. setDirty( true );
        /// </summary>
        public void flush() 
        {
            // Forces a rewrite even when nothing changed; the event carries no line.
            initCache();
            setDirty( true );
            initINIEventArgs( null, false);
            updateFile();
        }

        /// <summary>
        /// Clears the local INIContents so a new read becomes necessary before next file dependant operation
        /// </summary>
        private void clearCache()
        {
            _oINIContents = null;
        }

        /// <summary>
        /// Makes sure the local contents are in sync with the INIFile on disk
        /// </summary>
        private void initCache()
        {
            // Without caching the file is read again on every call, so changes made on disk are seen.
            if ( _oINIContents == null || !CacheFile )
            {
                readINIFile();
            }
        }

        /// <summary>
        /// Er, can be caching but is it through reading the file, or writing to the file? Neither?
        /// </summary>
        private void resetCache()
        {
            // Only if we have been reading from the file, not writing to the file
            // since last read the file.
            if ( !CacheFile )
            {
                clearCache();
            }
        }

        /// <summary>
        /// Updates the file when there it is dirty, e.g. performing a write operation,
        /// such as getValue() where the key does not exist, setValue(), and deleteKey or
        /// deleteSection
        /// </summary>
        private void updateFile()
        {
            bool bChanged = isDirty();
            if ( bChanged )
            {
                // A failed write throws, so neither the cache reset nor the event below is reached.
                writeINIFile();
            }
            // Runs even when nothing was written, so a call that doesn't change the file still
            // drops the cache when caching is off.
            resetCache();

            if ( bChanged )
            {
                fireINIFileUpdated( _oINIEventArgs );
            }
        }

        /// <summary>
        /// Whether the file was changed after its last reading. Used mainly for
        /// determining whether to rewrite the file.
        /// </summary>
        /// <returns>True of the file was changed, false otherwise</returns>
        public bool isDirty()
        {
            return( _bIsDirty );
        }

        /// <summary>
        /// Sets if the file is dirty, e.g. need to be changed. This is what is used to determine whether
        /// to rewrire the file into memory. setDirty( true ) is a quick way to get the sytem writing the
        /// file to disk.
        /// </summary>
        /// <param name="dirty">True if you want to write the file, false if you don't want to.</param>
        private void setDirty( bool dirty )
        {
            _bIsDirty = dirty;
        }

        /// <summary>
        /// Gets the array of keys from within a section of the INIFile (i.e. [rowDefs], you pass  "rowDefs")
        /// </summary>
        /// <param name="section">The section to get from the file</param>
        /// <returns>An array of the keys of the section</returns>
        public string[] getKeys( string section )
        {
            string[] keys = null;
            
            // Ensures contents exist; with caching off this reads the file every time.
            initCache();
            
            INISection iniSection = _oINIContents.getINISection( section );
            if ( iniSection != null )
            {
                // Keys without "=" are listed by their whole text, because GetKey falls back to
                // the value.
                keys = iniSection.getKeys();
            }

            if ( keys == null)
            {
                keys = new string[0];
            }
            return( keys );
        }

        /// <summary>
        /// Gets the array of Section Names within an INIFile, i.e. "mySection1", "mySection2", etc.
        /// </summary>
        /// <returns>An array of section names</returns>
        public string[] getSectionNames()
        {
            INILine[] aryLines;
            string[] sectionNames;

            initCache();
            aryLines = _oINIContents.getAllSections();
            
            sectionNames = new string[aryLines.Length];
            for ( int i = 0; i < aryLines.Length; i++ )
            {
                sectionNames[i] = ((INISection)aryLines[i]).SectionName;
            }
            return( sectionNames );
        }

        /// <summary>
        /// Gets an array of the values contained within the section. Eliminates any comments and keys in the returned array of strings.
        /// </summary>
        /// <param name="section">The Section in the INIFile, (i.e. "mySection1 )</param>
        /// <returns>An array of strings</returns>
        public string[] getValues(string section)
        {
            initCache();

            INILine   iniLine = _oINIContents.getINISection( section );
            string[] keyValues = null;
            if ( iniLine != null )
            {
                INILine[] keys = ((INISection)iniLine).getINIKeys();
                keyValues = new string[keys.Length];
              
                for ( int i = 0; i < keys.Length; i++ )
                {
                    // Keeps the same order as the keys in the section and includes duplicates.
                    keyValues[i] = ((INIKey)keys[i]).GetValue ;
                } 
            }
            else
            {
                keyValues = new string[0];
            }
            return( keyValues );
        }

        /// <summary>
        /// Gets the value for the key in a section, if the Key or the Section do not exist, 
        /// the file will be auto generated with the new key and value. If a value does not exist
        /// for the key, the defaultValue is automatically added to the ini file. If a key and
        /// a valuee exist already there in the first place are added to the ini file when this
        /// happens. undto  : if this occurs willy nilly, you end up with some holes in your ini
        /// file. Best encapsulated to initialization parts of your code, such as window / screen
        /// loaders and not for every update, for example.
        /// if the value is assigned, this will also update their ini file. Automatic defauling
        /// of values is NOT a good thing, use wisely. Say if you have a missing key and you
        /// are getting the value back from UI event for screen loaded data, you DON'T want to
        /// default the value. You want to assume that a value was not present and that you don't
        /// want to override an existing value unknowingly. That would suck because you destroy
        /// the end users' customized settings by putting in some innocuous literal over their
        /// own value. Bad. See getSection( string section) or getValues( string section) for
        /// quick ways to pull out the settings you want from your ini files.
        /// </summary>
        /// <param name="section">The Section to look into (i.e. "mySection1" for [mySection1])</param>
        /// <param name="key">The key wthin the section (i.e. "key" for key = value)</param>
        /// <param name="defaultValue">If the value does not exist, the value to default to. Shouldn't be nulll)</param>
        /// <returns>The value or the default value if the value does not exist. If there is no value, an empty string is returned</returns>
        public string getValue( string section, string key, string defaultValue)
        {
            
            initCache();
          
            INISection iniSection = _oINIContents.getINISection( section );
         
            if ( iniSection == null )
            {
                // A missing section is created even on a read, so this getter can change the file.
                iniSection = _oINIContents.addSection( section );
                
                setDirty( true );
            }

            if ( iniSection.getINIKey( key ) == null )
            {
                // Marks dirty even if the default is null or empty, in which case no key is added
                // but the file is still rewritten and the event is still raised.
                setDirty( true );
            }

            // Adds the default to the section only when the key is missing and the default is
            // non-empty.
            string retVal = iniSection.getValue( key, defaultValue );
            if ( isDirty() )
            {
                // The event line can be null when no key was added.
                INIKey iniKey = iniSection.getINIKey( key );
                initINIEventArgs( iniKey, false );
                updateFile();
            }

            return( retVal );
        }
        
        /// <summary>
        /// Gets the entire section. While this is typically done in INI Files, this does not do as much
        /// error checking as getValue( section, key, default) or setValue( section, key, value) does. This
        /// just attempts to get the section and that's it. There is no defaulting or checking if the key
        /// does not exist. Returns a null array if the ini file is empty.
        /// </summary>
        /// <param name="section">Section to to retrieve (i.e. "mySection1"), not "[mySection1]". This will also get around collisions of retrieving a section that has a key of the same name, say "[mySection]" and Key = "mySection". Then getValue( section, defaultvalue) would return ""</param>
        /// <returns>An array of strings. If there is no value for the section, returns new string[0];</returns>
        public string[] getSection( string section )
        {
            string[] lineValues = null;

            initCache();

            INISection iniSection = _oINIContents.getINISection( section );
            if ( iniSection == null )
            {
                return( new string[0] );
            }

            INILine[] lines = iniSection.getINIKeys();
            lineValues = new string[lines.Length];
            for ( int i = 0; i < lines.Length; i++ )
            {
                // Returns whole key lines such as "a = 1", not just their values.
                lineValues[i] = lines[i].LineValue.Trim();
            }
            return( lineValues );
        }

        /// <summary>
        /// Sets a value of a key within a section. If the section does not exist, it gets added
        /// to the end of the ini file. If the key does not exist it is also added if the just 
        /// section was added above, or added to the end of the section specified. Can be thought
        /// of as addValue, since if it didn't exist before we are still adding / creating it.
        /// </summary>
        /// <param name="section">Section to to retrieve (i.e. "mySection1"), not "[mySection1]"</param>
        /// <param name="key">The key of the Ini File</param>
        /// <param name="keyValue">The Value of the key</param>
        public void setValue( string section, string key, string keyValue )
        {
            initCache();

            INISection iniSection = _oINIContents.getINISection( section );
           
            if ( iniSection == null )
            {
                // Builds the line as "key = value"; a value containing the comment character is
                // split there into value and comment when the line is parsed.
                iniSection = _oINIContents.addSection( section, new string[] {key + " = " + keyValue }  );
            }
            else
            {
                iniSection.setValue( key, keyValue);
            }

            // Must be, we just changed data, yo.
            setDirty( true );
            // Looks the key up again, because a new line object may have been created; the result
            // can be null if the key text didn't parse back the same.
            initINIEventArgs( iniSection.getINIKey( key ), false );
            updateFile();
        }

        /// <summary>
        /// Writes an entire set of lines to a section. lines are just an array of strings
        /// can be formmated as comments "#blah" or key value pairs "key = value". The entire
        /// section can be written in the ini file in one operation if they are uniquily 
        /// different from what they were before. replace only concerns whether to clear the
        /// entire set of existing lines for the section and replace them, or append them
        /// to the existing lines.
        /// </summary>
        /// <param name="section">Section to to retrieve (i.e. "mySection1"), not "[mySection1]"</param>
        /// <param name="lines">And array of lines of data to write to the section</param>
        /// <param name="replace">If you want to replace all the lines, or just append them.</param>
        public void setSection( string section, string[] lines, bool replace)
        {

            initCache();

            INISection iniSection = _oINIContents.getINISection( section );
            
            if ( iniSection == null)
            {
                iniSection = _oINIContents.addSection( section, lines);
            }
            else
            {
                // With replace false, the new lines go after the existing ones.
                iniSection.setValue( lines, replace );
            }
            
            // Must be,we just changed data, yo.
            setDirty( true );
            initINIEventArgs( iniSection, false );
            updateFile();
        }

        /// <summary>
        /// Deletes a key from a section.
        /// </summary>
        /// <param name="section">usually "mySection" or something, not "[mySection]"</param>
        /// <param name="key">The key part of key = value, similar to a variable name. Can't really delete a key value, only the key name.</param>
        /// <returns></returns>
        public bool deleteKey( string section, string key )
        {
            initCache();
            INISection  iniSection = _oINIContents.getINISection( section );
            INIKey      iniKey = null;
            if ( iniSection != null )
            {
                iniKey = iniSection.removeKey( key );
                // Marks dirty even if the key was not found, so the file is still rewritten and
                // the event fires with a null line. The return value reflects only whether the
                // section exists.
                setDirty( true );
            } 
            else 
            {
                return( false );
            }
            if ( isDirty() )
            {
                initINIEventArgs( iniKey, true );
                updateFile();
            }
            return( true );
        }

        /// <summary>
        /// Deletes an entire section of area in the ini file. To delete all the extraneous
        /// lines, try not to put like, comments beneath the last part of a section, and put
        /// them next to stuff you know it just above instead (as with this comment). There
        /// are not lined up nice if you do, try not to be a putz like that. Seriously
        /// though A-Holio.
        /// </summary>
        /// <param name="section">Section to delete from the ini file.</param>
        /// <returns></returns>
        public bool deleteSection( string section)
        {
            bool retVal = false;
            initCache();
            
            INISection iniSection = null;

            iniSection = _oINIContents.removeSection( section );
            if ( iniSection != null )
            {
                // Only a section that was actually removed marks the file dirty. A dirty flag left
                // over from a failed write also reaches the next check.
                setDirty( true );
                retVal = true;
            }

            if ( isDirty() )
            {
                initINIEventArgs( iniSection, true );
                updateFile();
            }

            return( retVal );
        }

        /// <summary>
        /// View the contents of the INIFile in Microsoft notation.
        /// Can be used to create your own parser etc....
        /// </summary>
        /// <returns>An array of each line of data within the INIFile {formatted version of the ini file}.</returns>
        public INILine[] getINIContents()
        {
            initCache();
            
            IEnumerator e = _oINIContents.getINIContents();
            // Returns top-level entries only; a section's inner lines are reached through the
            // section.
            INILine[] data = new INILine[_oINIContents.getCount()];
             
            int index = 0;
            while ( e.MoveNext() )
            {
                data[index] = (INILine)e.Current;
                index++;
            }
            return( data );
        }

        /// <summary>
        /// Gets a specific INISection,
        /// </summary>
        /// <param name="section">The section to retrieve</param>
        /// <returns>The section from within the INIFile.</returns>
        public INISection getINISection( string section )
        {
            // Loads the file like the other getters; without a file name nothing is loaded and
            // this returns null.
            initCache();
            if (_oINIContents == null)
                return null;

            return( _oINIContents.getINISection(section) );
        }

        /// <summary>
        /// Gets the list of sections that exist within an INIFile
        /// </summary>
        /// <returns>An array of INISections</returns>
        public INISection[] getINISections()
        {
            // Same as above: empty when nothing could be loaded.
            INISection[] sections = null;

            initCache();
            if ( _oINIContents != null )
            {
                INILine[] iniLines = _oINIContents.getAllSections();
                sections = new INISection[iniLines.Length];
                for ( int i = 0; i < iniLines.Length; i++ )
                {
                    sections[i] = (INISection)iniLines[i];
                }
            }
            else
            {
                sections = new INISection[0];
            }
            return( sections );
        }

        /// <summary>
        /// Currently does nothing with the exception details.
        /// </summary>
        /// <param name="mesg"></param>
        /// <param name="trace"></param>
        protected internal static void outputExc( string mesg, string trace )
        {
        }
    }
}
