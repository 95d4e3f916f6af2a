namespace nsoftware.IPWorksSMIME{

    ///<summary>This event is fired immediately after a connection completes (or fails).</summary>
    public class SpopConnectionStatusEventArgs : System.EventArgs
    {
        /// <summary>
        /// Like every property here, this is read-only to handlers. The component writes the
        /// internal field before raising the event, and an unset string stays null.
        /// </summary>
        public string ConnectionEvent {
            get {
                return this._ConnectionEvent;
            }
        }
        internal string _ConnectionEvent = null;

        ///<summary>
        ///<para>Indicates the connection status or error code.</para>
        ///</summary>
        public int StatusCode {
            get {
                return this._StatusCode;
            }
        }
        /// <summary>
        /// Defaults to 0, so an unset status reads the same as a zero code.
        /// </summary>
        internal int _StatusCode = 0;

        ///<summary>
        ///<para>Contains a description of the connection status or error.</para>
        ///</summary>
        public string Description {
            get {
                return this._Description;
            }
        }
        internal string _Description = null;
    }

    ///<summary>Fired when a data transfer ends.</summary>
    public class SpopEndTransferEventArgs : System.EventArgs
    {
        ///<summary>
        ///<para>Identifies the direction of the transfer.</para>
        ///</summary>
        public int Direction {
            get {
                return this._Direction;
            }
        }
        internal int _Direction = 0;
    }

    ///<summary>Information about errors during data delivery.</summary>
    public class SpopErrorEventArgs : System.EventArgs
    {
        ///<summary>
        ///<para>Contains the error code in events related to a component's operation.</para>
        ///</summary>
        public int ErrorCode {
            get {
                return this._ErrorCode;
            }
        }
        internal int _ErrorCode = 0;

        ///<summary>
        ///<para>Contains a description of the occurred event or error.</para>
        ///</summary>
        public string Description {
            get {
                return this._Description;
            }
        }
        internal string _Description = null;
    }

    ///<summary>Fired for every message header received from the POP3 server when RetrMode = rmHeadersOnly or rmFull.</summary>
    public class SpopHeaderEventArgs : System.EventArgs
    {
        ///<summary>
        ///<para>A header field as returned by a host.</para>
        ///</summary>
        public string Field {
            get {
                return this._Field;
            }
        }
        internal string _Field = null;

        ///<summary>
        ///<para>The value sent by the server for the header field.</para>
        ///</summary>
        public string Value {
            get {
                return this._Value;
            }
        }
        /// <summary>
        /// Field and Value start as null, so a handler sees null if the component leaves either one
        /// unset.
        /// </summary>
        internal string _Value = null;
    }

    ///<summary>Fired once for every message that is available to download or delete from the server.</summary>
    public class SpopMessageListEventArgs : System.EventArgs
    {
        ///<summary>
        ///<para>The number of the message in the messages list.</para>
        ///</summary>
        public int MessageNumber {
            get {
                return this._MessageNumber;
            }
        }
        internal int _MessageNumber = 0;

        ///<summary>
        ///<para>The unique identifier for the message.</para>
        ///</summary>
        public string MessageUID {
            get {
                return this._MessageUID;
            }
        }
        internal string _MessageUID = null;

        ///<summary>
        ///<para>The size (in bytes) of the message.</para>
        ///</summary>
        public int MessageSize {
            get {
                return this._MessageSize;
            }
        }
        /// <summary>
        /// An int caps the reportable size at int.MaxValue bytes, about 2 GB.
        /// </summary>
        internal int _MessageSize = 0;
    }

    /// <summary>
    /// Arguments for the PITrail event. The component fills in Direction and Message; until then
    /// they read as 0 and null.
    /// </summary>
    public class SpopPITrailEventArgs : System.EventArgs
    {
        public int Direction {
            get {
                return this._Direction;
            }
        }
        internal int _Direction = 0;
        public string Message {
            get {
                return this._Message;
            }
        }
        internal string _Message = null;
    }

    ///<summary>Fired when a data transfer starts.</summary>
    public class SpopStartTransferEventArgs : System.EventArgs
    {
        ///<summary>
        ///<para>Identifies the direction of the transfer.</para>
        ///</summary>
        public int Direction {
            get {
                return this._Direction;
            }
        }
        internal int _Direction = 0;
    }

    ///<summary>Fires during the data transfer.</summary>
    public class SpopTransferEventArgs : System.EventArgs
    {
        ///<summary>
        ///<para>Identifies the direction of the transfer.</para>
        ///</summary>
        public int Direction {
            get {
                return this._Direction;
            }
        }
        internal int _Direction = 0;

        ///<summary>
        ///<para>The number of bytes transfered.</para>
        ///</summary>
        public long BytesTransferred {
            get {
                return this._BytesTransferred;
            }
        }
        /// <summary>
        /// Held as a long, so totals above int.MaxValue do not wrap, unlike MessageSize.
        /// </summary>
        internal long _BytesTransferred = 0;

        ///<summary>
        ///<para>How near the transfer is to the end.</para>
        ///</summary>
        ///<remarks>Please note that this value is only an estimate and may not return an accurate Percentage.</remarks>
        public int PercentDone {
            get {
                return this._PercentDone;
            }
        }
        internal int _PercentDone = 0;

        ///<summary>
        ///<para>The current line of the message if a text file is being transferred.</para>
        ///</summary>
        public byte[] TextB {
            // Returns the stored array itself, not a copy. A handler that changes it also changes
            // what Text decodes.
            get {
                return this._TextB;
            }
        }
        internal byte[] _TextB = null;

        /// <summary>
        /// Decoded from TextB on every read rather than cached, so each access repeats the
        /// conversion and reflects any change to the array.
        /// </summary>
        public string Text {
            get {
                return nsoftware.core.j2cs.ipm80a.a(TextB);
            }
        }

        ///<summary>
        ///<para>Whether or not the current text line is the end of the message.</para>
        ///</summary>
        public bool EOL {
            get {
                return this._EOL;
            }
        }
        /// <summary>
        /// False unless the component sets it, so the default reads as a line that does not end the
        /// message.
        /// </summary>
        internal bool _EOL = false;
    }


}
