using System;

namespace INISettings
{
    /// <summary>
    /// Represents a data item within a Section with the standard (Ms. notation) format :
    /// [Section]
    /// #Comment
    /// key = Value; #Comment
    /// 
    /// The key and Value aren't associated. key must be unique, value doesn't need to be.
    /// $sections must be unique;
    /// We've add the additional feature of Updating the value when the key is assigned.
    /// </summary>
    public class INIKey : INILine
    {
        
        /// <summary> Key part of key = value </summary>
        private string _sKey = ""; 

        /// <summary> Value part of key = value </summary>
        private string _sValue = "";

        /// <summary>
        /// Internal. Use INISection.getINIKey( string key ), instead.
        /// </summary>
        /// <param name="lineData"></param>
        protected internal INIKey(string lineData)
           :base( lineData, LINE_TYPE_KEY_VALUE)
        {
            string sLine = base.LineValue;
            // Splits on the first "=" only; e.g. "url = a=b" gives key "url" and value "a=b".
            string[] aryLine = sLine.Split( new char[] { '=' }, 2 );

            if ( aryLine.Length == 1 )
            {
                // A line without "=" stores its whole text as the value and leaves the key empty.
                setValue( aryLine[0] );
            }
            else if ( aryLine.Length >  1 )
            {
                // The key is set first; the value is still empty at this point.
                setKey( aryLine[0] );
                setValue( aryLine[1] );
            }
        }

        /// <summary>
        /// Gets the key of Key= Value. If key doesn't exist, get value will return the value.
        /// </summary>
        public string GetKey
        {
            get
            {
                if ( _sKey != null && !_sKey.Equals("") )
                {
                    return( _sKey);
                }
                // A key line with no "=" uses its value as its key, so it can be looked up by its
                // full text.
                return(GetValue);
            }
        }

        /// <summary>
        /// Sets the Key part of a Key = Value
        /// </summary>
        /// <param name="key"></param>
        protected internal void setKey( string key)
        {
            _sKey = key.Trim();
            refreshBaseValue();
        }

        /// <summary>
        /// Gets the value part of a Value = Key
        /// </summary>
        public string GetValue
        {
            get{ return( _sValue ); }
        }

        /// <summary>
        /// Sets the Value part of a Key = Value
        /// </summary>
        /// <param name="keyValue"></param>
        protected internal void setValue( string keyValue)
        {
            _sValue = keyValue.Trim();
            refreshBaseValue();
        }

        /// <summary>
        /// Internal. Updates the LineValue when the value is not empty
        /// </summary>
        private void refreshBaseValue()
        {
            // Rebuilds "key = value" whenever there is a key, even one equal to its value; a
            // keyless line keeps just its value. Changing the value may drop inner spacing.
            if ( !_sKey.Equals("") )
            {
                base.LineValue = GetKey + " = " + GetValue ;
            }
            else if ( !INILine.qualifyCommentLine(GetValue).Equals( base.GetLineComment ))
            {
                base.LineValue = GetValue;
            }
        }

        public static string createKeyValuePair( string key, string keyValue, string lineComment)
        {
            string theKeyValue = key + " = " + keyValue ;
            if ( lineComment != null && !lineComment.Equals("") )
            {
                theKeyValue = theKeyValue + "\t\t" + INILine.qualifyCommentLine( lineComment );
            }
            return( theKeyValue );
        }

        public bool equals( string key, string keyValue )
        {
            return( equals( createKeyValuePair( key, keyValue, "" )));
        }

        /// <summary>
        /// Checks data of a string to this INILine, further exmaines the string
        /// to see if it is a key value pair.
        /// </summary>
        /// <param name="lineValue">A key = value</param>
        /// <returns></returns>
        public override bool equals( string lineValue )
        {
            INIKey iniKey = new INIKey(lineValue);
            return( equals( (INILine)iniKey ));
        }

        /// <summary>
        /// Will top out at string not being an instance of an INIKey, no
        /// processing will take place if iniLine is not an INIKey
        /// </summary>
        /// <param name="iniLine">An instance of INIKey</param>
        /// <returns></returns>
        public override bool equals( INILine iniLine )
        {
            if ( iniLine is INIKey )
            {
                INIKey iniKey = (INIKey)iniLine;
                // Ordinal, case-sensitive comparison of both parts; the comment is ignored.
                if ( GetKey.Equals(iniKey.GetKey) && GetValue.Equals(iniKey.GetValue) )
                {
                    return( true );
                }
                else 
                {
                    return( false );
                }
            }
            else
            {
                return( false );
            }
        }
    }
}
