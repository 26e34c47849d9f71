using System;

namespace INISettings
{
    /// <summary>
    /// An instance of an INIFile(ini) changed event.
    /// </summary>
    public class INIFileEventArgs : EventArgs
    {
        private INILine _iniLine;
        private bool    _deleted;

        /// <summary>
        /// Made only inside the library; listeners get a fresh object for each reported change.
        /// </summary>
        protected internal INIFileEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Sets the INILine for the INIFileeventArgs
        /// </summary>
        /// <param name="iniLine">The iniData associated with the actual file change</param>
        protected internal void setINILine( INILine iniLine )
        {
            // Null for flush calls and for deletes that removed nothing.
            _iniLine = iniLine;
        }

        /// <summary>
        /// Sets the INILine for the INIFileeventArgs
        /// </summary>
        /// <param name="iniLine">The iniData associated with the actual file change</param>
        /// <param name="deleted">Sets whether the event deleted the Key, similar to removeKey</param>
        protected internal void setINILine( INILine iniLine, bool deleted )
        {
            setINILine( iniLine);
            // The line is set first, then the flag, so a single call always updates both fields.
            setIsDeleted( deleted);
        }

        /// <summary>
        /// Whetter or not the INIFileEvent actually deleted the file
        /// </summary>
        /// <param name="deleted"></param>
        protected internal void setIsDeleted( bool deleted )
        {
            _deleted = deleted;
        }

        /// <summary>
        /// Gets the INILine which was modified / added / deleted etc.
        /// </summary>
        /// <returns>An instance of INILine</returns>
        public INILine GetINILine
        {
             get{ return( _iniLine ); }
        }

        /// <summary>
        /// true is deleted, false otheriwse.
        /// </summary>
        public bool IsDeleted
        {
            get{ return( _deleted ); }
        }
    }
}
