/*
 * Defines the argument objects carried by a family of events: connection status, errors, headers,
 * mailbox ACLs and listings, message info and parts, a protocol trail, and transfer start,
 * progress and end. Each public property is get-only and backed by an internal field. Code in the
 * same assembly must fill that field before raising the event, so handlers can read the values but
 * not change them. String fields stay null and numeric fields stay zero unless they are set, and
 * every class has an empty public constructor.
 */
using System;
using System.ComponentModel;
using nsoftware.IPWorksSMIME;

namespace nsoftware.IPWorksSMIME {
   public class SimapConnectionStatusEventArgs : EventArgs {
      public string ConnectionEvent {
         get { return _ConnectionEvent; }
      }
      internal string _ConnectionEvent = null;

      public int StatusCode {
         get { return _StatusCode; }
      }
      internal int _StatusCode = 0;

      public string Description {
         get { return _Description; }
      }
      internal string _Description = null;

      /// <summary>
      /// The constructor takes no values, so the raiser fills the internal fields after creating
      /// the object.
      /// </summary>
      public SimapConnectionStatusEventArgs() { }
   }

   public class SimapEndTransferEventArgs : EventArgs {
      public int Direction {
         get { return _Direction; }
      }
      internal int _Direction = 0;

      public SimapEndTransferEventArgs() { }
   }

   public class SimapErrorEventArgs : EventArgs {
      public int ErrorCode {
         get { return _ErrorCode; }
      }
      /// <summary>
      /// ErrorCode comes paired with Description, so a handler gets both a number and text for the
      /// same failure.
      /// </summary>
      internal int _ErrorCode = 0;

      public string Description {
         get { return _Description; }
      }
      internal string _Description = null;

      public SimapErrorEventArgs() { }
   }

   public class SimapHeaderEventArgs : EventArgs {
      public string Field {
         get { return _Field; }
      }
      /// <summary>
      /// Each instance holds one Field and Value pair, so several headers take several events.
      /// </summary>
      internal string _Field = null;

      public string Value {
         get { return _Value; }
      }
      internal string _Value = null;

      public SimapHeaderEventArgs() { }
   }

   public class SimapMailboxACLEventArgs : EventArgs {
      public string Mailbox {
         get { return _Mailbox; }
      }
      internal string _Mailbox = null;

      public string User {
         get { return _User; }
      }
      internal string _User = null;

      public string Rights {
         get { return _Rights; }
      }
      /// <summary>
      /// One instance carries a single mailbox, user and rights triple; listing many entries raises
      /// the event once per entry.
      /// </summary>
      internal string _Rights = null;

      public SimapMailboxACLEventArgs() { }
   }

   public class SimapMailboxListEventArgs : EventArgs {
      public string Mailbox {
         get { return _Mailbox; }
      }
      internal string _Mailbox = null;

      public string Separator {
         get { return _Separator; }
      }
      internal string _Separator = null;

      public string Flags {
         get { return _Flags; }
      }
      /// <summary>
      /// Flags is a single string and is not split into separate values here.
      /// </summary>
      internal string _Flags = null;

      public SimapMailboxListEventArgs() { }
   }

   public class SimapMessageInfoEventArgs : EventArgs {
      public string MessageId {
         get { return _MessageId; }
      }
      internal string _MessageId = null;

      public string Subject {
         get { return _Subject; }
      }
      internal string _Subject = null;

      public string MessageDate {
         get { return _MessageDate; }
      }
      internal string _MessageDate = null;

      public string From {
         get { return _From; }
      }
      internal string _From = null;

      public string Flags {
         get { return _Flags; }
      }
      internal string _Flags = null;

      public int Size {
         get { return _Size; }
      }
      /// <summary>
      /// Size is an int, so it tops out at 2,147,483,647, unlike the long BytesTransferred in the
      /// transfer arguments.
      /// </summary>
      internal int _Size = 0;

      public SimapMessageInfoEventArgs() { }
   }

   public class SimapMessagePartEventArgs : EventArgs {
      public string PartId {
         get { return _PartId; }
      }
      internal string _PartId = null;

      public int Size {
         get { return _Size; }
      }
      internal int _Size = 0;

      public string ContentType {
         get { return _ContentType; }
      }
      internal string _ContentType = null;

      public string Filename {
         get { return _Filename; }
      }
      internal string _Filename = null;

      public string ContentEncoding {
         get { return _ContentEncoding; }
      }
      internal string _ContentEncoding = null;

      public string Parameters {
         get { return _Parameters; }
      }
      /// <summary>
      /// Parameters is kept as one string, with no parsing into name and value pairs at this level.
      /// </summary>
      internal string _Parameters = null;

      public string MultipartMode {
         get { return _MultipartMode; }
      }
      internal string _MultipartMode = null;

      public SimapMessagePartEventArgs() { }
   }

   public class SimapPITrailEventArgs : EventArgs {
      public int Direction {
         get { return _Direction; }
      }
      /// <summary>
      /// Direction uses the same int type in the start, progress, end and trail arguments, so
      /// handlers can compare the values across those events.
      /// </summary>
      internal int _Direction = 0;

      public string Message {
         get { return _Message; }
      }
      internal string _Message = null;

      public SimapPITrailEventArgs() { }
   }

   public class SimapStartTransferEventArgs : EventArgs {
      public int Direction {
         get { return _Direction; }
      }
      internal int _Direction = 0;

      public SimapStartTransferEventArgs() { }
   }

   public class SimapTransferEventArgs : EventArgs {
      public int Direction {
         get { return _Direction; }
      }
      internal int _Direction = 0;

      public long BytesTransferred {
         get { return _BytesTransferred; }
      }
      /// <summary>
      /// BytesTransferred is a long so counts beyond the int range of 2,147,483,647 still fit.
      /// </summary>
      internal long _BytesTransferred = 0;

      public int PercentDone {
         get { return _PercentDone; }
      }
      /// <summary>
      /// PercentDone is a plain int with no range check here; the raiser alone decides its bounds.
      /// </summary>
      internal int _PercentDone = 0;

      public string Text {
         get { return _Text; }
      }
      /// <summary>
      /// Text defaults to null, so handlers should allow for it being unset.
      /// </summary>
      internal string _Text = null;

      public SimapTransferEventArgs() { }
   }

}
