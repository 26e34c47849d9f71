/*
 * Opens the INI file named by the single argument and prints each change the library reports. It
 * reads the "runs" key of the Example section, defaulting to "0", and writes it back one higher.
 * It then prints every section with its keys and values.
 */
using System;
using INISettings;

namespace INISettings.Example
{
    /// <summary>
    /// The library's example: counts its own runs in an INI file, then lists every section of
    /// the file with its keys and values.
    /// </summary>
    public class Program
    {
        public static int Main( string[] args )
        {
            // Exactly one argument is accepted; anything else prints the usage line and exits with
            // code 1.
            if ( args.Length != 1 )
            {
                Console.WriteLine( "usage: dotnet run --project example -- <file.ini>" );
                return( 1 );
            }

            INIFile ini = new INIFile( args[0] );
            ini.INIFileChanged += delegate( object sender, INIFileEventArgs e )
            {
                // The changed line can be null (a flush raises the event without one), so the
                // handler prints empty text then.
                string sLine = ( e.GetINILine == null ) ? "" : e.GetINILine.GetLineText;
                Console.WriteLine( "changed: " + sLine + " (deleted: " + e.IsDeleted + ")" );
            };

            // When the key is missing, getValue also writes the default, so a first run stores
            // "runs = 0" and the next line raises it to 1. A value that is not a whole number
            // makes Convert.ToInt32 throw.
            int nRuns = Convert.ToInt32( ini.getValue( "Example", "runs", "0" ) );
            ini.setValue( "Example", "runs", Convert.ToString( nRuns + 1 ) );

            foreach ( string section in ini.getSectionNames() )
            {
                Console.WriteLine( INISection.qualifySectionName( section ) );
                string[] keys = ini.getKeys( section );
                string[] values = ini.getValues( section );
                // getKeys and getValues are parallel arrays, so one index pairs each key with its
                // value.
                for ( int i = 0; i < keys.Length; i++ )
                {
                    Console.WriteLine( "    " + keys[i] + " = " + values[i] );
                }
            }
            return( 0 );
        }
    }
}
