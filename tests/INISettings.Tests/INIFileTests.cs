/*
 * Tests each behaviour of INIFile by writing an INI file into a temporary folder, opening it, and
 * checking both the returned answers and the exact file text after changes. The write and text
 * helpers build the expected and initial contents line by line. The listen helper collects every
 * INIFileChanged event so a test can count the events and inspect their lines. xUnit creates one
 * class instance per test, so each test gets its own folder, and Dispose removes it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Xunit;
using INISettings;

// CaseSensitive and CommentChar are static and shared by the whole process.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace INISettings.Tests
{
    /// <summary>
    /// One test for each job of the library, then the rules those jobs rest on, each on INI
    /// files written in its own temporary folder.
    /// </summary>
    public class INIFileTests : IDisposable
    {
        /// <summary>
        /// Expected texts are joined with the platform newline, so comparisons with rewritten files
        /// assume the library writes the same line ending.
        /// </summary>
        private static string NL = Environment.NewLine;

        /// <summary>
        /// A random name keeps each test's folder apart from the others.
        /// </summary>
        private string _sFolder = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );

        public INIFileTests()
        {
            Directory.CreateDirectory( _sFolder );
        }

        public void Dispose()
        {
            // The delete is recursive because a test turns the INI path itself into a directory.
            Directory.Delete( _sFolder, true );
        }

        private static string text( params string[] lines )
        {
            // Every line, including the last, ends with a newline: text("a", "b") gives "a" + NL +
            // "b" + NL.
            return( string.Join( NL, lines ) + NL );
        }

        private string write( params string[] lines )
        {
            // Every call writes test.ini in the same folder, replacing earlier contents.
            string sPath = Path.Combine( _sFolder, "test.ini" );
            File.WriteAllText( sPath, text( lines ) );
            return( sPath );
        }

        private static List<INIFileEventArgs> listen( INIFile ini )
        {
            List<INIFileEventArgs> events = new List<INIFileEventArgs>();
            ini.INIFileChanged += delegate( object sender, INIFileEventArgs e )
            {
                // The sender must be the INIFile instance itself, not a copy or a section.
                Assert.Same( ini, sender );
                events.Add( e );
            };
            return( events );
        }

        [Fact]
        public void openCreatesAMissingFileWithTheHeaderAndParsesAnExistingOne()
        {
            string sMissing = Path.Combine( _sFolder, "new.ini" );
            INIFile created = new INIFile( sMissing );
            // A missing file is created holding only the header and a newline, and the header then
            // reads back as the first line.
            Assert.Equal( INIFile.INIHeader + NL, File.ReadAllText( sMissing ) );
            Assert.Equal( "# Use '#' to create an inline comment.", created.getINIContents()[0].GetLineText );

            INIFile ini = new INIFile();
            ini.INIFileName = write( "# top", "[Main]", "a = 1", "", "[Other]", "b = 2" );
            // The test expects readINIFile to return false after reading this file. Top level
            // holds "# top" and the two sections (3 entries). The blank line belongs to Main,
            // which gives Main two lines.
            Assert.False( ini.readINIFile() );
            Assert.Equal( 3, ini.getINIContents().Length );
            Assert.Equal( 2, ini.getINISection( "Main" ).getINILines().Length );
            Assert.Equal( new string[] { "b" }, ini.getKeys( "Other" ) );
        }

        [Fact]
        public void getValueGivesAnExistingValueOrAddsTheDefault()
        {
            string sPath = write( "[Main]", "a = 1", "url = a=b", "name = café" );
            INIFile ini = new INIFile( sPath );
            List<INIFileEventArgs> events = listen( ini );

            // Existing keys are returned and raise no event. A value keeps everything after the
            // first "=" ("url = a=b" gives "a=b"), and non-ASCII text survives.
            Assert.Equal( "1", ini.getValue( "Main", "a", "9" ) );
            Assert.Equal( "a=b", ini.getValue( "Main", "url", "" ) );
            Assert.Equal( "café", ini.getValue( "Main", "name", "" ) );
            Assert.Empty( events );
            // A missing key is appended at the end of its section. A missing section is appended
            // at the end of the file. Each addition raises one event.
            Assert.Equal( "5", ini.getValue( "Main", "b", "5" ) );
            Assert.Equal( "7", ini.getValue( "New", "c", "7" ) );
            Assert.Equal( text( "[Main]", "a = 1", "url = a=b", "name = café", "b = 5", "[New]", "c = 7" ),
                          File.ReadAllText( sPath ) );
            Assert.Equal( 2, events.Count );
            Assert.Equal( "c = 7", events[1].GetINILine.GetLineText );
        }

        [Fact]
        public void setValueChangesOrAddsKeysAndSections()
        {
            string sPath = write( "[Main]", "a = 1", "b = 2" );
            INIFile ini = new INIFile( sPath );
            // An existing key is changed in place. New keys go to the end of their section and new
            // sections to the end of the file.
            ini.setValue( "Main", "a", "3" );
            ini.setValue( "Main", "c", "4" );
            ini.setValue( "New", "d", "5" );
            Assert.Equal( text( "[Main]", "a = 3", "b = 2", "c = 4", "[New]", "d = 5" ), File.ReadAllText( sPath ) );
        }

        [Fact]
        public void setSectionReplacesAppendsOrAdds()
        {
            string sPath = write( "[Main]", "a = 1", "# old", "[Tail]", "z = 0" );
            INIFile ini = new INIFile( sPath );
            // With true the section body is replaced, so the comment "# old" is lost. With false
            // the lines go after the existing ones, and a new section is added at the end.
            ini.setSection( "Main", new string[] { "b = 2" }, true );
            ini.setSection( "Tail", new string[] { "# more", "y = 9" }, false );
            ini.setSection( "New", new string[] { "c = 3" }, false );
            Assert.Equal( text( "[Main]", "b = 2", "[Tail]", "z = 0", "# more", "y = 9", "[New]", "c = 3" ),
                          File.ReadAllText( sPath ) );
        }

        [Fact]
        public void deleteRemovesKeysAndSections()
        {
            string sPath = write( "[Main]", "a = 1", "b = 2", "[Gone]", "c = 3" );
            INIFile ini = new INIFile( sPath );
            // Both deletions report true because the key and section exist. Deleting a section
            // removes its key lines too.
            Assert.True( ini.deleteKey( "Main", "a" ) );
            Assert.True( ini.deleteSection( "Gone" ) );
            Assert.Equal( text( "[Main]", "b = 2" ), File.ReadAllText( sPath ) );
        }

        [Fact]
        public void listingsGiveSectionsKeysValuesAndLines()
        {
            INIFile ini = new INIFile( write( "[Main]", "a = 1", "# c", "b = 2", "[Other]", "x = 3" ) );
            Assert.Equal( new string[] { "Main", "Other" }, ini.getSectionNames() );
            INISection[] sections = ini.getINISections();
            Assert.Equal( 2, sections.Length );
            // getINISection returns the same object that getINISections lists.
            Assert.Same( sections[1], ini.getINISection( "Other" ) );
            // Comment lines are left out of keys, values and getSection, which gives the full text
            // of the key lines.
            Assert.Equal( new string[] { "a", "b" }, ini.getKeys( "Main" ) );
            Assert.Equal( new string[] { "1", "2" }, ini.getValues( "Main" ) );
            Assert.Equal( new string[] { "a = 1", "b = 2" }, ini.getSection( "Main" ) );
        }

        [Fact]
        public void parsedLinesCanBeBrowsed()
        {
            // An inline comment is kept apart from the key. It is stored with no space after the
            // comment character ("#note"), and LineValue leaves it out.
            INIFile ini = new INIFile( write( "[Main]", "a = 1 # note", "# c" ) );
            INISection section = (INISection)ini.getINIContents()[0];
            Assert.Equal( "Main", section.GetSectionName );
            Assert.Equal( "[Main]", section.GetQualifiedSectionName );
            Assert.Equal( 2, section.getINILines().Length );
            Assert.Single( section.getINIKeys() );
            Assert.Equal( new string[] { "a" }, section.getKeys() );
            Assert.Equal( new string[] { "1" }, section.getKeyValues() );

            INIKey key = section.getINIKey( "a" );
            Assert.Equal( INILine.LINE_TYPE_KEY_VALUE, key.GetLineType );
            Assert.Equal( "a", key.GetKey );
            Assert.Equal( "1", key.GetValue );
            Assert.Equal( "a = 1", key.LineValue );
            Assert.Equal( "#note", key.GetLineComment );
            Assert.True( key.equals( "a", "1" ) );
            Assert.False( key.equals( "a", "2" ) );
            Assert.True( key.commentEquals( "note" ) );
            Assert.True( section.getINILines()[1].commentEquals( "# c" ) );
            // createKeyValuePair puts two tabs between the pair and the comment.
            Assert.Equal( "a = 1\t\t#note", INIKey.createKeyValuePair( "a", "1", "note" ) );

            // Qualifying trims surrounding spaces before adding the brackets.
            Assert.Equal( "[Main]", INISection.qualifySectionName( " Main " ) );
            Assert.Equal( "Main", INISection.unqualifySectionName( "[Main]" ) );
            Assert.Equal( "#x", INILine.qualifyCommentLine( "x" ) );
            Assert.Equal( "x", INILine.unqualifyCommentLine( "#x" ) );
        }

        [Fact]
        public void changesRaiseTheEventWithTheLine()
        {
            string sPath = write( "[Main]", "a = 1" );
            INIFile ini = new INIFile( sPath );
            List<INIFileEventArgs> events = listen( ini );
            ini.setValue( "Main", "a", "2" );
            // This gives two events. The delete event carries the removed line with its last
            // value.
            ini.deleteKey( "Main", "a" );

            // A rewrite that fails reaches the caller and raises no event.
            File.Delete( sPath );
            // Putting a directory at the file's path makes the next rewrite fail.
            Directory.CreateDirectory( sPath );
            Assert.ThrowsAny<Exception>( delegate() { ini.setValue( "Main", "b", "3" ); } );
            Assert.Equal( 2, events.Count );
            Assert.Equal( "a = 2", events[0].GetINILine.GetLineText );
            Assert.False( events[0].IsDeleted );
            Assert.Equal( "a = 2", events[1].GetINILine.GetLineText );
            Assert.True( events[1].IsDeleted );
        }

        [Fact]
        public void withoutCacheEveryCallReadsTheFile()
        {
            string sPath = write( "[Main]", "a=1" );
            // With the cache off (false), this instance sees the writes that another instance
            // makes to the same file.
            INIFile uncached = new INIFile( sPath, false );
            Assert.Equal( "1", uncached.getValue( "Main", "a", "" ) );

            INIFile other = new INIFile( sPath );
            other.setValue( "Main", "a", "2" );
            other.setValue( "Main", "b", "3" );
            Assert.NotNull( uncached.getINISection( "Main" ).getINIKey( "b" ) );
            Assert.Equal( "2", uncached.getValue( "Main", "a", "" ) );
            Assert.Equal( new string[] { "a", "b" }, uncached.getKeys( "Main" ) );

            // An outside rewrite followed by flush makes the file come back in the normalised "key
            // = value" spacing. It raises one event with no line.
            File.WriteAllText( sPath, text( "[Main]", "c=4" ) );
            List<INIFileEventArgs> events = listen( uncached );
            uncached.flush();
            Assert.Equal( text( "[Main]", "c = 4" ), File.ReadAllText( sPath ) );
            Assert.Single( events );
            Assert.Null( events[0].GetINILine );
        }

        [Fact]
        public void staticSettingsChangeHowFilesAreRead()
        {
            string sPath = write( "; top", "[Main]", "Key = 1 ; note" );
            // The static settings are saved and restored in finally so that later tests see the
            // defaults.
            bool bCaseSensitive = INIFile.CaseSensitive;
            char cComment = INIFile.CommentChar;
            string sHeader = INIFile.INIHeader;
            try
            {
                INIFile.CaseSensitive = false;
                INIFile.CommentChar = ';';
                INIFile.INIHeader = "; made here";
                INIFile ini = new INIFile( sPath );
                // With ';' as the comment character, "; top" counts as a comment. With case
                // sensitivity off, section and key lookups ignore case.
                Assert.Equal( INILine.LINE_TYPE_COMMENT, ini.getINIContents()[0].GetLineType );
                Assert.Equal( "1", ini.getValue( "MAIN", "key", "" ) );
                Assert.Equal( ";note", ini.getINISection( "main" ).getINIKey( "KEY" ).GetLineComment );

                string sNew = Path.Combine( _sFolder, "new.ini" );
                // A file created now gets the changed header.
                new INIFile( sNew );
                Assert.Equal( text( "; made here" ), File.ReadAllText( sNew ) );
            }
            finally
            {
                INIFile.CaseSensitive = bCaseSensitive;
                INIFile.CommentChar = cComment;
                INIFile.INIHeader = sHeader;
            }
        }

        [Fact]
        public void linesAreTypedAndWrittenBackWithTopLinesFirst()
        {
            // The blank line before the first section stays at top level. Blank and comment lines
            // after keys belong to the section.
            string sPath = write( "# top", "", "[Main]", "a = 1 # note", "flag", "", "# c" );
            INIFile ini = new INIFile( sPath );
            INILine[] top = ini.getINIContents();
            Assert.Equal( new int[] { INILine.LINE_TYPE_COMMENT, INILine.LINE_TYPE_BLANK, INILine.LINE_TYPE_SECTION },
                          Array.ConvertAll( top, delegate( INILine l ) { return( l.GetLineType ); } ) );
            INILine[] lines = ((INISection)top[2]).getINILines();
            Assert.Equal( new int[] { INILine.LINE_TYPE_KEY_VALUE, INILine.LINE_TYPE_KEY_VALUE,
                                      INILine.LINE_TYPE_BLANK, INILine.LINE_TYPE_COMMENT },
                          Array.ConvertAll( lines, delegate( INILine l ) { return( l.GetLineType ); } ) );
            // A key line without "=" is listed by its whole text, as key and as value.
            Assert.Equal( new string[] { "a", "flag" }, ini.getKeys( "Main" ) );
            Assert.Equal( new string[] { "1", "flag" }, ini.getValues( "Main" ) );

            ini.setValue( "New", "b", "2" );
            // Untouched lines are written back as read, except that the inline comment is
            // reformatted with tabs. The new section goes last.
            Assert.Equal( text( "# top", "", "[Main]", "a = 1\t\t#note", "flag", "", "# c", "[New]", "b = 2" ),
                          File.ReadAllText( sPath ) );
        }

        [Fact]
        public void anUnknownSectionGivesEmptyAnswers()
        {
            string sPath = write( "[Main]", "a = 1" );
            INIFile ini = new INIFile( sPath );
            // An unknown section gives empty arrays, null and false, and unlike getValue it adds
            // nothing to the file.
            Assert.Empty( ini.getKeys( "None" ) );
            Assert.Empty( ini.getValues( "None" ) );
            Assert.Empty( ini.getSection( "None" ) );
            Assert.Null( ini.getINISection( "None" ) );
            Assert.False( ini.deleteKey( "None", "a" ) );
            Assert.False( ini.deleteSection( "None" ) );
            Assert.Equal( text( "[Main]", "a = 1" ), File.ReadAllText( sPath ) );
        }
    }
}
