/*
 * Runs a POP3 client session on top of ipm80a7. Public methods set a message number, limits and
 * credentials, then call DoAction, which runs one action at a time using the lock on w and the
 * currentAction flag. Each command goes out through SendCommand, which traces it and rejects any
 * reply not starting with '+'. ProcessResponses drains multi-line replies (RETR/TOP, LIST, UIDL)
 * by looping dl(), while av receives each line and moves receiveState from headers to body, or
 * through list lines, back to StateIdle. Parsed headers, recipients, list entries, transfer data
 * and trace text are forwarded to the ipm80g0 listener when the owner is one.
 */
using System;

namespace nsoftware.core {
    #pragma warning disable CS1591

    internal class ipm80du : ipm80a7
    {

      #region members

      /// <summary>
      /// Values of receiveState. StateIdle ends the ProcessResponses loop, StateHeaders and
      /// StateBody are used while a RETR/TOP reply is read, and StateList and StateUidList are used
      /// while LIST and UIDL listings are read.
      /// </summary>
      private const int StateIdle = 0;
      private const int StateHeaders = 1;
      private const int StateBody = 2;
      private const int StateList = 3;
      private const int StateUidList = 4;

      /// <summary>
      /// Action codes passed to DoAction. ActionInterrupt is handled before the busy check and is
      /// never stored, so a currentAction of 0 means idle.
      /// </summary>
      private const int ActionInterrupt = 0;
      private const int ActionConnect = 1;
      private const int ActionDisconnect = 2;
      private const int ActionRetrieve = 3;
      private const int ActionDelete = 4;
      private const int ActionReset = 5;
      private const int ActionSendCommand = 6;
      private const int ActionList = 7;
      private const int ActionListUids = 8;
      private const int ActionStat = 9;
      private const int ActionListOne = 10;
      private const int ActionUidOne = 11;

      /// <summary>
      /// Compared against base.k in the connect branch of DoAction to pick the login exchange.
      /// </summary>
      private const int AuthUserPass = 0;
      private const int AuthCramMd5 = 1;
      private const int AuthNtlm = 2;
      private const int AuthApop = 3;
      private const int AuthPlain = 4;
      private const int AuthDigestMd5 = 5;
      private const int AuthGssapi = 6;

      /// <summary>
      /// Values of cp() that ConnectToServer uses to decide when c5() runs relative to the
      /// greeting.
      /// </summary>
      private const int SslAutomatic = 0;
      private const int SslImplicit = 1;
      private const int SslExplicit = 2;

      /// <summary>
      /// Direction codes passed to ch for sent commands, received replies and informational trace.
      /// </summary>
      private const int TraceSent = 0;
      private const int TraceReceived = 1;
      private const int TraceInfo = 2;

      /// <summary>
      /// TransferIn indexes base.m and names the direction in transfer callbacks; ModePop3 is
      /// stored into az by b9.
      /// </summary>
      private const int TransferIn = 1;
      private const int ModePop3 = 3;

      /// <summary>
      /// Byte count reported with each body line: the unstuffed line bytes plus 2 per line ending.
      /// </summary>
      private long bodyBytesReceived = 0;
      /// <summary>
      /// The part of the greeting found at '&lt;', which APOP needs. ConnectToServer resets it to
      /// null, so a greeting without '&lt;' makes ComputeApopDigest fail.
      /// </summary>
      private String apopTimestamp = "";
      /// <summary>
      /// Nonzero while an action runs. It is read and written under the lock on w, so a second
      /// action started meanwhile fails with error 174.
      /// </summary>
      private int currentAction = 0;
      private int receiveState = StateIdle;
      private int messageCount = 0;
      private long mailboxSize = 0;
      /// <summary>
      /// 1-based message number used by RETR, TOP, DELE, LIST n and UIDL n; the setter c(int) keeps
      /// it at 1 or more.
      /// </summary>
      private int messageNumber = 1;
      /// <summary>
      /// -1 asks for headers only (TOP n 0), 0 for the whole message (RETR n), and a positive count
      /// for TOP n count. e(int) stores only 0 or more, so -1 exists only inside am().
      /// </summary>
      private int maxLines = 0;
      private bool includeHeaders = false;
      private String command = "";
      private String user = "";
      private String password = "";
      private String authorizationIdentity = "";
      private bool autoDecodeHeaders = true;
      private String lastHeaderName = "";
      private nsoftware.core.j2cs.ipm80i headerList = new nsoftware.core.j2cs.ipm80i();
      private ipm80ee currentMessage = null;
      /// <summary>
      /// Cached size from LIST n. A value of 0 means it has not been fetched, so r() asks the
      /// server again.
      /// </summary>
      private int messageSize = 0;
      /// <summary>
      /// True when the next body bytes start a new line, the only position where a leading dot is
      /// stuffing or the terminator.
      /// </summary>
      private bool atLineStart = false;
      private bool getMessageSize = false;
      /// <summary>
      /// A value of -1 means a(String,String) stores any number of headers.
      /// </summary>
      private int maxHeaders = -1;
      private nsoftware.core.j2cs.ipm80i recipientList = new nsoftware.core.j2cs.ipm80i();
      /// <summary>
      /// Index in headerList of the header most recently stored, used to rescan To and Cc
      /// continuation lines; EndOfHeaders resets it to -1.
      /// </summary>
      private int lastHeaderIndex = -1;
      private String headerSubject = km;
      private String headerFrom = km;
      private String headerDate = km;
      private String headerCc = km;
      private String headerReplyTo = km;
      private String headerTo = km;
      /// <summary>
      /// Event target. Every forwarding method does nothing while this is null, which is the case
      /// whenever the owner is not an ipm80g0.
      /// </summary>
      private ipm80g0 listener = null;

      #endregion
      #region constructors

      /// <summary>
      /// If the set-up calls with 20000 and 110 throw ipm80o, the error is swallowed and base.n is
      /// still set to 110, the standard POP3 port.
      /// </summary>
      public ipm80du(Object owner, Object context) : base(owner, context)
      {
        if (owner is ipm80g0)
        {
          listener = (ipm80g0) owner;
        }

        e(ipm80h4.k);
        try
        {
          s(20000);
          u(110);
        }
        catch (ipm80o)
        {
        }
        base.n = 110;
      }
      #endregion
      #region methods

      /// <summary>
      /// Re-binds the listener when the owner changes, then lets the base record the owner.
      /// </summary>
      public override void cc(Object owner)
      {
        if (owner is ipm80g0)
        {
          listener = (ipm80g0) owner;
        }
        base.cc(owner);
      }

      public override void b8(int state)
      {
        if (state == 6)
        {
          nn = true;
        }
        base.b8(state);
      }

      /// <summary>
      /// Handles named configuration entries. When setting.b() is true, the current value is
      /// returned as text; otherwise the entry's value is stored and km is returned. Unrecognized
      /// names go to the base.
      /// </summary>
      protected internal override String dk(ipm80f4 setting)
      {
        if (setting.a("MaxHeaders"))
        {
          if (setting.b())
          {
            return km + maxHeaders;
          }
          maxHeaders = setting.g();
        }
        else if (setting.a("IncludeHeaders"))
        {
          if (setting.b())
          {
            return km + includeHeaders;
          }
          includeHeaders = setting.h();
        }
        else if (setting.a("GetMessageSize"))
        {
          if (setting.b())
          {
            return km + getMessageSize;
          }
          getMessageSize = setting.h();
        }
        else if (setting.a("AuthorizationIdentity"))
        {
          if (setting.b())
          {
            return km + authorizationIdentity;
          }
          authorizationIdentity = setting.c();
        }
        else if (setting.a("AutoDecodeHeaders"))
        {
          if (setting.b())
          {
            return km + q();
          }
          a(setting.h());
        }
        else
        {
          return base.dk(setting);
        }
        return km;
      }

      public void ak()
      {
        b(ActionConnect);
      }

      public void ar()
      {
        b(ActionDelete);
      }

      public void p()
      {
        b(ActionDisconnect);
      }

      public void k()
      {
        b(ActionReset);
      }

      /// <summary>
      /// The size is looked up through r(), which costs an extra LIST round trip, only when
      /// GetMessageSize is on. The result seeds tq, and av subtracts header lines from it.
      /// </summary>
      public void y()
      {
        base.m[TransferIn].tq = (getMessageSize ? r() : 0);
        b(ActionRetrieve);
      }

      /// <summary>
      /// Forces TOP n 0 so only headers come back. The finally block restores the caller's maxLines
      /// even when the retrieve throws.
      /// </summary>
      public void am()
      {
        int old_maxLines;
        old_maxLines = maxLines;
        maxLines = -1;
        try
        {
          b(ActionRetrieve);
        }
        finally
        {
          maxLines = old_maxLines;
        }
      }

      public void s()
      {
        b(ActionList);
      }

      public void ae()
      {
        b(ActionListUids);
      }

      public String f(String text)
      {
        return ipm80cg.a(text);
      }

      public void a(nsoftware.core.j2cs.ipm80g stream)
      {
        c(stream);
        if (base.i != null) base.g = km;
      }

      /// <summary>
      /// Sends one line and checks the single reply left in og. A null line skips the sent trace,
      /// which ReadGreeting uses to check a reply without sending a command. A reply not starting
      /// with '+' (POP3 "+OK" or a SASL "+ " continuation) raises error 171 with the reply text.
      /// Callers parse og themselves after this returns.
      /// </summary>
      private void SendCommand(String line)
      {
        if (line != null)
        {
          System.Threading.Monitor.Enter(((ipm80h4) this).w);
          try
          {
            ch(TraceSent, line);
          }
          finally
          {
            System.Threading.Monitor.Exit(((ipm80h4) this).w);
          }
        }
        d(line, ko);
        System.Threading.Monitor.Enter(((ipm80h4) this).w);
        try
        {
          ch(TraceReceived, og);
        }
        finally
        {
          System.Threading.Monitor.Exit(((ipm80h4) this).w);
        }
        if (!og.StartsWith("+"))
        {
          throw new ipm80o(171, "POP protocol error. " + og + ".");
        }
      }

      /// <summary>
      /// Copies the common headers into the header fields. If a name appears twice, the later
      /// header wins because each match overwrites the earlier value.
      /// </summary>
      private void ParseHeaderFields()
      {
        for (int j = 0; j < headerList.a(); j++)
        {
          nsoftware.core.ipm80dz hdr = (nsoftware.core.ipm80dz) headerList.d(j);
          if (hdr.b("subject"))
          {
            headerSubject = hdr.a();
          }
          else if (hdr.b("from"))
          {
            headerFrom = hdr.a();
          }
          else if (hdr.b("date"))
          {
            headerDate = hdr.a();
          }
          else if (hdr.b("cc"))
          {
            headerCc = hdr.a();
          }
          else if (hdr.b("reply-to"))
          {
            headerReplyTo = hdr.a();
          }
          else if (hdr.b("to"))
          {
            headerTo = hdr.a();
          }
        }
      }

      /// <summary>
      /// Clears per-message state before a retrieve. The new ipm80ee collects the raw lines that av
      /// appends.
      /// </summary>
      private void ResetMessage()
      {
        headerTo = km;
        headerReplyTo = km;
        headerCc = km;
        headerDate = km;
        headerFrom = km;
        headerSubject = km;
        lastHeaderName = km;
        headerList.Clear();
        currentMessage = new ipm80ee();
      }

      /// <summary>
      /// Holds the lock on w and pumps dl() until av sets receiveState back to StateIdle. That
      /// happens on a message's terminating "." or on a list line that fails to parse. p(true) is
      /// called before the loop, and p(false) after the lock is released.
      /// </summary>
      private void ProcessResponses()
      {
        System.Threading.Monitor.Enter(((ipm80h4) this).w);
        try
        {
          p(true);
          while (receiveState != StateIdle)
          {
            dl();
          }
        }
        finally
        {
          System.Threading.Monitor.Exit(((ipm80h4) this).w);
        }
        p(false);
      }

      /// <summary>
      /// Parses a STAT reply such as "+OK 3 4512". The space search starts at index 5 and finds the
      /// space there; the count is taken between positions 4 and 5 ("3") and the size after it
      /// ("4512"). For "+OK 12 4512" the search finds the space at 6 instead. A malformed reply
      /// makes int.Parse or Int64.Parse throw.
      /// </summary>
      private void ReadStatus()
      {
        SendCommand("STAT");
        int index = og.IndexOf(' ', 5);
        String temp = nsoftware.core.ipm80dl.a(og, 4, index);
        messageCount = int.Parse(temp);
        temp = nsoftware.core.ipm80dl.a(og, index + 1);
        mailboxSize = Int64.Parse(temp);
      }


      /// <summary>
      /// Runs base.v() and then s.b(). DoAction calls it under the lock on w before each new
      /// action.
      /// </summary>
      internal void v()
      {
        base.v();
        ((ipm80h4) this).s.b();
      }

      /// <summary>
      /// True when no action is running.
      /// </summary>
      public bool u()
      {
        return (currentAction == 0);
      }

      public void b(int action)
      {
        DoAction(action);
      }

      /// <summary>
      /// The busy check and the claim of currentAction happen together under the lock on w, and the
      /// work itself runs outside the lock. The finally block, again under the lock, runs the
      /// t/dy() step and then always clears currentAction and calls bi(), so a failing command
      /// leaves the object ready for the next action.
      /// </summary>
      private void DoAction(int action)
      {
        String challenge;
        Byte[] challengeResponse;
        ipm80fu plainAuth;
        ipm80fa digestAuth;
        String digresponse;
        String buffer;
        // Interrupt skips the busy check and calls dn(), so it can be issued while another action
        // is running.
        if (action == ActionInterrupt)
        {
          dn();
          return;
        }

        System.Threading.Monitor.Enter(((ipm80h4) this).w);
        try
        {
          if (currentAction != 0)
          {
            throw new ipm80o(174, "Busy performing current action.");
          }

          v();
          currentAction = action;
        }
        finally
        {
          System.Threading.Monitor.Exit(((ipm80h4) this).w);
        }

        try
        {
          switch(action)
          {
            case ActionConnect:
              // An existing connection (cv() true) is reused, and only the login exchange runs.
              if (!cv())
              {
                ConnectToServer();
              }
              switch (base.k)
              {
                case AuthUserPass:
                  // Each SendCommand throws on a reply not starting with '+', so a rejected USER
                  // stops before the password is sent.
                  SendCommand("USER " + user);
                  SendCommand("PASS " + password);
                  break;
                case AuthCramMd5:
                  SendCommand("AUTH CRAM-MD5");
                  // The challenge is the text after the first space of the "+ " continuation
                  // reply.
                  challenge = nsoftware.core.ipm80dl.a(og, ((og.IndexOf(" ") + 1)));
                  challengeResponse = a(nsoftware.core.ipm80dl.f(challenge), user, password);
                  SendCommand(nsoftware.core.ipm80dl.b(challengeResponse));
                  break;
                case AuthNtlm:
                  SendCommand("AUTH NTLM");
                  // NTLM takes two round trips. The first message carries no server data; the
                  // second answers the challenge taken from the reply after its first space.
                  SendCommand(a("NTLM", user, password, c2(), ""));
                  SendCommand(a("NTLM", user, password, c2(), nsoftware.core.ipm80dl.a(og, ((og.IndexOf(" ") + 1)))));
                  break;
                case AuthApop:
                  SendCommand("APOP " + user + " " + ComputeApopDigest());
                  break;
                case AuthPlain:
                  plainAuth = new ipm80fu();
                  plainAuth.a(1);
                  SendCommand("AUTH PLAIN " + plainAuth.bh(user, password, authorizationIdentity));
                  break;
                case AuthDigestMd5:
                  digestAuth = new ipm80fa();
                  digestAuth.a(1);
                  // The digest URI is "pop/" followed by ac(), which returns c2().
                  digestAuth.b("pop/" + ac());
                  SendCommand("AUTH DIGEST-MD5");
                  digestAuth.a(nsoftware.core.ipm80dl.a(og, ((og.IndexOf(" ") + 1))));
                  digresponse = digestAuth.bh(user, password, authorizationIdentity);
                  // Line breaks are removed because the response must go out as one command line.
                  SendCommand(digresponse.Replace("\r\n", ""));
                  break;
                case AuthGssapi:
                  String sdomain = c3();
                  // When c3() is null or empty, the service name falls back to "POP3/" followed by
                  // c2().
                  if ((sdomain == null) || (sdomain.Length == 0)) sdomain = "POP3/" + c2();
                  SendCommand("AUTH GSSAPI");
                  SendCommand(a("Kerberos", user, password, sdomain, ""));
                  SendCommand(e(nsoftware.core.ipm80dl.a(og, ((og.IndexOf(" ") + 1))), user));
                  break;
              }
              // STAT after login fills messageCount and mailboxSize for l() and aa().
              ReadStatus();
              break;
            case ActionDisconnect:
              // Disconnect does nothing when cv() is false. Otherwise k(false) runs in the finally
              // block even if QUIT gets an error reply.
              if (cv())
              {
                try
                {
                  System.Threading.Monitor.Enter(((ipm80h4) this).w);
                  try
                  {
                    ch(TraceInfo, "Forcing disconnection from POP server.");
                  }
                  finally
                  {
                    System.Threading.Monitor.Exit(((ipm80h4) this).w);
                  }
                  SendCommand("QUIT");
                }
                finally
                {
                  k(false);
                }
              }
              break;
            case ActionReset:
              SendCommand("RSET");
              break;
            case ActionDelete:
              SendCommand("DELE " + messageNumber);
              // STAT after DELE refreshes messageCount and mailboxSize.
              ReadStatus();
              break;
            case ActionRetrieve:
              recipientList.Clear();
              System.Threading.Monitor.Enter(((ipm80h4) this).w);
              try
              {
                ResetMessage();
                // Example with messageNumber 4: maxLines -1 sends "TOP 4 0", 0 sends "RETR 4", and
                // 20 sends "TOP 4 20".
                switch (maxLines)
                {
                  case -1:
                    buffer = "TOP " + messageNumber + " 0";
                    break;
                  case 0:
                    buffer = "RETR " + messageNumber;
                    break;
                  default:
                    buffer = "TOP " + messageNumber + " " + maxLines;
                    break;
                }
              }
              finally
              {
                System.Threading.Monitor.Exit(((ipm80h4) this).w);
              }
              SendCommand(buffer);
              // The state must be set before ProcessResponses, whose loop runs until av returns to
              // StateIdle.
              receiveState = StateHeaders;
              bodyBytesReceived = 0;
              // With IncludeHeaders on, the transfer starts here so header lines are part of it.
              // Otherwise EndOfHeaders starts it when the headers end.
              if (includeHeaders)
              {
                if (base.g.Length > 0)
                {
                 try
                 {
                   a(0L);
                 }
                 catch (ipm80o pge)
                 {
                   ((ipm80h4) this).d(pge);
                   ((ipm80h4) this).g(pge);
                 }
                }
              ci(TransferIn);
              }
              ProcessResponses();
              // Runs after all lines are read, so the header fields reflect the whole header
              // block.
              ParseHeaderFields();
              break;
            case ActionList:
              SendCommand("LIST");
              receiveState = StateList;
              ProcessResponses();
              break;
            case ActionListUids:
              SendCommand("UIDL");
              receiveState = StateUidList;
              ProcessResponses();
              break;
            case ActionStat:
              ReadStatus();
              break;
            case ActionListOne:
              // ListOne and UidOne only leave the single-line reply in og, for r() and ag() to
              // parse.
              SendCommand("LIST " + messageNumber);
              break;
            case ActionUidOne:
              SendCommand("UIDL " + messageNumber);
              break;
            case ActionSendCommand:
              // An empty command sends nothing.
              if (command.Length > 0)
              {
              SendCommand(command);
              }
              break;
          }
        }
        finally
        {
          System.Threading.Monitor.Enter(((ipm80h4) this).w);
          
          try
          {
            try
            {
              if (((ipm80h4) this).t != null)
              {
                // Whatever the action's outcome, when t reports 201, a(false, true) is called and
                // its ipm80o ignored; dy() then runs whenever t is set.
                if (((ipm80h4) this).t.a() == 201)
                {
                  try
                  {
                    ((ipm80fk) this).a(false, true);
                  }
                  catch (ipm80o)
                  {
                  }
                }
              dy();
              }
            }
            finally
            {
            currentAction = 0;
            bi();
            }
          }
          finally
          {
            System.Threading.Monitor.Exit(((ipm80h4) this).w);
          }
        }
      }

      internal override void b9()
      {
        ((ipm80fk) this).az = ModePop3;
      }

      /// <summary>
      /// Opens the connection and reads the greeting; c(1) resets the message number to 1 and drops
      /// cached header and size data. The SSL mode decides the order: implicit calls c5() before
      /// the greeting, while explicit reads the greeting, sends STLS and then calls c5(). Automatic
      /// takes the explicit path when c4() is 110 and the implicit one otherwise.
      /// </summary>
      private void ConnectToServer()
      {    
        messageCount = 0;
        mailboxSize = 0;
        apopTimestamp = null;
        ch(TraceInfo, "Connecting to mail server.");    
        cb();
        c(1);
        bool tlsbegan = false;
        switch (cp())
        {
         case SslAutomatic:
              if (c4() == 110)
              {
               tlsbegan = true;
              }
              else
              {
               c5();
              }
              break;
         case SslImplicit:
              c5();
              break;
         case SslExplicit:
              tlsbegan = true;
              break;
        }
        if (tlsbegan)
        {
         ReadGreeting();
         SendCommand("STLS");
         c5();
        }
        else
        {    
         ReadGreeting();
        }
      }

      /// <summary>
      /// Checks the server's first reply without sending a command. When og contains '&lt;',
      /// apopTimestamp is taken from og at that position; otherwise it stays null from
      /// ConnectToServer.
      /// </summary>
      private void ReadGreeting()
      {
        SendCommand(null);
        int index = og.IndexOf("<");


        if (index > -1)
        {
          apopTimestamp = nsoftware.core.ipm80dl.a(og, index);
        }

      }

      /// <summary>
      /// The APOP digest input is the stored timestamp followed by the password. A null timestamp
      /// raises error 10000 before anything is sent.
      /// </summary>
      private String ComputeApopDigest()
      {
        if (apopTimestamp == null)
        {
          throw new ipm80o(10000, "APOP timestamp not found.");
        }

        return nsoftware.core.ipm80dl.a(8, nsoftware.core.ipm80dl.a(6, apopTimestamp + password));
      }

      public void a(bool value)
      {
        autoDecodeHeaders = value;
      }

      public bool q()
      {
        return autoDecodeHeaders;
      }

      public nsoftware.core.j2cs.ipm80i z()
      {
        return recipientList;
      }

      public String ac()
      {
        return c2();
      }

      public void e(String host)
      {
        al(host);
      }

      public int aq()
      {
        return c4();
      }

      public void d(int port)
      {
        u(port);
      }

      public String w()
      {
       return user;
      }

      /// <summary>
      /// A null user name is stored as km; g(String) does the same for the password.
      /// </summary>
      public void b(String value)
      {
        user = value != null ? value : km;
      }

      public String m()
      {
        return password;
      }

      public void g(String value)
      {
        password = value != null ? value : km;
      }

      /// <summary>
      /// Example: the reply "+OK 2 QhdPYR" to "UIDL 2" gives the part of og after the space found
      /// from index 4, "QhdPYR". Returns an empty string when not connected or when the command
      /// fails.
      /// </summary>
      public String ag()
      {
        if (!cv())
        {
          return "";
        }

        try
        {
          DoAction(ActionUidOne);
          return nsoftware.core.ipm80dl.a(og, ((og.IndexOf(' ', 4)) + 1));
        }
        catch (Exception)
        {
          return "";
        }
      }

      public int l()
      {
        return messageCount;
      }

      /// <summary>
      /// Refreshes the size through STAT. Any failure, including a busy error, is swallowed, and
      /// the last known mailboxSize is returned.
      /// </summary>
      public long aa()
      {
        try
        {
          DoAction(ActionStat);
        }
        catch (Exception)
        {
        }
        return mailboxSize;
      }

      public int ap()
      {
        return messageNumber;
      }

      /// <summary>
      /// Values below 1 become 1. Changing the number drops the cached headers, message and size so
      /// they are fetched again for the new message.
      /// </summary>
      public void c(int value)
      {
        System.Threading.Monitor.Enter(((ipm80h4) this).w);
        try
        {
          messageNumber = value < 1 ? 1 : value;
          headerList.Clear();
          currentMessage = null;
          messageSize = 0;
        }
        finally
        {
          System.Threading.Monitor.Exit(((ipm80h4) this).w);
        }
      }

      /// <summary>
      /// Example: "LIST 2" answered with "+OK 2 3120" gives 3120. A failure is swallowed and leaves
      /// messageSize at 0, so the next call retries; when not connected, 0 is returned without a
      /// request.
      /// </summary>
      public int r()
      {
        if (!cv())
        {
          return 0;
        }

        if (messageSize == 0)
        {
          try
          {
            DoAction(ActionListOne);
            messageSize = int.Parse(nsoftware.core.ipm80dl.a(og, ((og.IndexOf(' ', 4)) + 1)));
          }
          catch (Exception)
          {
          }
        }
        return messageSize;
      }

      public int ai()
      {
        return maxLines;
      }

      /// <summary>
      /// Zero or negative becomes 0, meaning the whole message; the headers-only value -1 is
      /// reachable only through am().
      /// </summary>
      public void e(int value)
      {
        maxLines = value > 0 ? value : 0;
      }

      public bool ao()
      {
        return includeHeaders;
      }

      public void b(bool value)
      {
        includeHeaders = value;
      }

      /// <summary>
      /// Setting the command also sends it immediately through DoAction.
      /// </summary>
      public void d(String value)
      {
        command = value != null ? value : km;
        DoAction(ActionSendCommand);
      }

      /// <summary>
      /// The lock guards only the read of the reference; the returned list is the live headerList
      /// that av fills.
      /// </summary>
      public nsoftware.core.j2cs.ipm80i x()
      {
        System.Threading.Monitor.Enter(((ipm80h4) this).w);
        try
        {
          return headerList;
        }
        finally
        {
          System.Threading.Monitor.Exit(((ipm80h4) this).w);
        }
      }

      /// <summary>
      /// Returns km when no message is held; if b() throws ipm80o, the result of f() is returned
      /// instead.
      /// </summary>
      public String j()
      {
        System.Threading.Monitor.Enter(((ipm80h4) this).w);
        try
        {
          if (currentMessage == null)
          {
            return km;
          }

          try
          {
            return currentMessage.b();
          }
          catch (ipm80o)
          {
            return currentMessage.f();
          }
        }
        finally
        {
          System.Threading.Monitor.Exit(((ipm80h4) this).w);
        }
      }

      /// <summary>
      /// Rebuilds header text: a named header gives "Subject: Hi\r\n", and an unnamed continuation
      /// gives " more\r\n" with only the leading space.
      /// </summary>
      public String al()
      {
        String headers = "";
        for (int j = 0; j < headerList.a(); j++)
        {
          if (((nsoftware.core.ipm80dz) headerList.b(j)).b().Length > 0) 
            headers = headers + ((nsoftware.core.ipm80dz) headerList.b(j)).b() + ":";
          headers = headers + " " + ((nsoftware.core.ipm80dz) headerList.b(j)).a() + "\r\n";
        }

        return headers;
      }

      public void c(String value)
      {
        nsoftware.core.ipm80a.b(headerList, value);
      }

      internal void a(Byte[] data)
      {
        currentMessage = new ipm80ee().a(data);
      }

      /// <summary>
      /// Falls back to ipm80h4.b when no message is held.
      /// </summary>
      internal Byte[] ab()
      {
        return ((currentMessage == null) ? ipm80h4.b : (currentMessage.e()));
      }

      public String an()
      {
        return headerSubject;
      }

      public String af()
      {
        return headerFrom;
      }

      public String aj()
      {
        return headerDate;
      }

      public String n()
      {
        return headerCc;
      }

      public String ah()
      {
        return headerReplyTo;
      }

      public String t()
      {
        return headerTo;
      }

      public override void cg(String text, int code, String description, String extra)
      {
        if (listener != null)
        {
          listener.a(text, code, description);
        }
      }

      /// <summary>
      /// Code 0 only traces; a nonzero code reports error 172 through g.
      /// </summary>
      public override void ca(int code, String description)
      {
        if (code == 0)
        {
          ch(TraceInfo, "Connected.");
        }
        else
        {
          ((ipm80h4) this).g(new ipm80o(172, "Error communicating with server.")); 
        }
      }

      /// <summary>
      /// Same handling as ca, for the disconnect notice.
      /// </summary>
      public override void cb(int code, String description)
      {
        if (code == 0)
        {
          ch(TraceInfo, "Disconnected.");
        }
        else
        {
          ((ipm80h4) this).g(new ipm80o(172, "Error communicating with server.")); 
        }
      }

      /// <summary>
      /// Switches to body mode. Without IncludeHeaders the transfer starts here, after a(0L) when
      /// base.g is non-empty; any ipm80o from a(0L) is passed to d and g instead of being thrown.
      /// atLineStart must be true so the first body line's leading dot is checked.
      /// </summary>
      private void EndOfHeaders()
      {
          if (!includeHeaders)
          {
            if (base.g.Length > 0)
            {
              try
              {
                a(0L);
              }
              catch (ipm80o pge)
              {
                ((ipm80h4) this).d(pge);
                ((ipm80h4) this).g(pge);
              }
            }
          }
          atLineStart = true;
          receiveState = StateBody;
          ci(TransferIn);
          lastHeaderIndex = -1;
      }

      /// <summary>
      /// Handles one received chunk per call. eol tells whether the chunk ends a line, and
      /// atLineStart carries that into the next call.
      /// </summary>
      public override void av(Byte[] line, bool eol)
      {
        // A lone "." while still in headers means the reply ended without a blank line.
        // EndOfHeaders switches to StateBody, so the same line is then handled as the terminator
        // below.
        if ((receiveState == StateHeaders) && (eol == true) && (line.Length == 1) && (line[0] == '.'))
        {
          EndOfHeaders();
        }
        switch (receiveState) {
          case StateIdle:
            // Lines outside a multi-line reply go to the base handler.
            base.av(line, eol);
            break;
          case StateHeaders:

            if (includeHeaders)
            {
              try
                {
                  a(line, eol ? ipm80h4.k : ipm80h4.b);
                }
              catch (ipm80o tdhe)
                {
                  ((ipm80h4) this).d(tdhe);
                  ((ipm80h4) this).g(tdhe);
                }

              if (currentMessage != null)
              {
                currentMessage.e(line).d(eol ? ipm80h4.k : ipm80h4.b);
              }
            }

            
            if (eol)
            {
              // A blank line ends the headers. Its terminator length cx() is taken off tq only
              // when tq is at least that large.
              if (line.Length == 0)
              {
                if (base.m[TransferIn].tq >= cx().Length)
                {
                  base.m[TransferIn].tq -= cx().Length;
                }
                EndOfHeaders();
              }
              else
              {
                // tq never goes below zero: with tq 500, a 40-byte line and a 2-byte cx(), it
                // becomes 458, while a tq of 30 would be left unchanged.
                if (base.m[TransferIn].tq >= line.Length + cx().Length)
                {
                  base.m[TransferIn].tq -= line.Length + cx().Length;
                }
                String tempstr = nsoftware.core.ipm80dl.a(line);
                String hname = nsoftware.core.ipm80a.c(tempstr);
                String hvalue = nsoftware.core.ipm80a.b(tempstr);

                // Decoding through s.d happens before the header is stored, forwarded and scanned
                // for recipients.
                if (autoDecodeHeaders)
                {
                  hvalue = ((ipm80h4) this).s.d(hvalue);
                }

                a(hname, hvalue);

                // populate addresses
                if (hname.Length > 0) {
                  if (nsoftware.core.ipm80dl.c(hname, "TO")) {
                    nsoftware.core.ipm80in.a(recipientList, hvalue, 0);
                  } else if (nsoftware.core.ipm80dl.c(hname, "CC")) {
                    nsoftware.core.ipm80in.a(recipientList, hvalue, 1); 
                  }
                } else if (hvalue.Length > 0 && lastHeaderIndex > -1) {
                  try {
                    nsoftware.core.ipm80dz tempdz = ((nsoftware.core.ipm80dz) headerList.b(lastHeaderIndex));
                    if (nsoftware.core.ipm80dl.c(toHeaderName, tempdz.b())) {
                      nsoftware.core.ipm80in.a(recipientList, tempdz.a(), 0);
                    } else if (nsoftware.core.ipm80dl.c(ccHeaderName, tempdz.b())) {
                      nsoftware.core.ipm80in.a(recipientList, tempdz.a(), 1);
                    }
                  }
                  catch (ipm80o tdhe) {
                    ((ipm80h4) this).d(tdhe);
                    ((ipm80h4) this).g(tdhe);                    
                  }
                }

                // lastHeaderName survives continuation lines, so each line of a folded
                // Content-Type is also passed to s.e and s.a() is copied into currentMessage.
                if (hname.Length > 0)
                  lastHeaderName = hname;
                
                if (nsoftware.core.ipm80dl.c(lastHeaderName, "Content-Type"))
                {
                  ((ipm80h4) this).s.e(hvalue);
                  if (currentMessage != null)
                  {
                    currentMessage.b(((ipm80h4) this).s.a());
                  }
                }
              }
            }

            break;

          case StateBody:
            int alen = line.Length;
            // Dot-unstuffing applies only at the start of a line: "..abc" is reported as ".abc". A
            // line of just "." ends the message: it closes the transfer, returns to StateIdle and
            // calls ipm80gg.a on w.
            if (atLineStart && alen > 0 && line[0] == '.') {
              alen--;
              if (alen == 0) {
                cc();
                ck(TransferIn);
                receiveState = StateIdle;
                nsoftware.core.ipm80gg.a(((ipm80h4) this).w);
                break;
              }
              Byte[] temparr = line;
              line = new Byte[alen];
              nsoftware.core.j2cs.ipm80h.a(temparr, 1, line, 0, alen);
            }

            // Example: a complete line "abc" adds 3 + 2 = 5 to bodyBytesReceived, while a partial
            // chunk adds only its length.
            atLineStart = eol;
            bodyBytesReceived += alen;
            if (eol)
            {
              bodyBytesReceived += 2;
            }

            try
            {
              a(line, eol ? ipm80h4.k : ipm80h4.b);
            }
            catch (ipm80o tdhe)
            {
              ((ipm80h4) this).d(tdhe);
              ((ipm80h4) this).g(tdhe);
            }
            if (currentMessage != null)
            {
              currentMessage.e(line).d(eol ? ipm80h4.k : ipm80h4.b);
            }

            // When s.a() is non-empty, the line reported to the listener is converted through
            // s.a(line) and ipm80dl.f. The copy in currentMessage and the a(line, ...) output keep
            // the unconverted bytes.
            if (((ipm80h4) this).s.a().Length > 0)
            {
              line = nsoftware.core.ipm80dl.f(((ipm80h4) this).s.a(line));
            }

            a(TransferIn, bodyBytesReceived, line, eol);
            break;
          // A listing line such as "1 1200" becomes a(1, 1200). Any line that fails to parse,
          // including the final ".", returns to StateIdle and so ends ProcessResponses.
          case StateList:
            String templist = ((ipm80h4) this).s.a(line);
            int templen = templist.IndexOf(' ');
            try
            {
              int tempnum = int.Parse(nsoftware.core.ipm80dl.a(templist, 0, templen));
              int tempbytes = int.Parse(nsoftware.core.ipm80dl.a(templist, templen + 1));
              a(tempnum, tempbytes); 
            }
            catch (Exception)
            {
              receiveState = StateIdle;
            }
            break;
          // UIDL lines follow the same rule: "1 QhdPYR" becomes a(1, "QhdPYR").
          case StateUidList:
            String tempuid = ((ipm80h4) this).s.a(line);
            int tempuidlen = tempuid.IndexOf(' ');
            try
            {
              int tempnum = int.Parse(nsoftware.core.ipm80dl.a(tempuid, 0, tempuidlen));
              String tempuidstr = nsoftware.core.ipm80dl.a(tempuid, tempuidlen + 1);
              a(tempnum, tempuidstr);
            }
            catch (Exception)
            {
              receiveState = StateIdle;
            }
            break;
        }
      }

      /// <summary>
      /// Transfer start, data, end and trace events are forwarded only when a listener exists.
      /// </summary>
      public override void ci(int direction)
      {
        if (listener != null)
        {
          listener.a(direction);
        }
      }

      /// <summary>
      /// Passes base.m[direction].a(count) to the listener along with the count and data.
      /// </summary>
      public void a(int direction, long count, Byte[] data, bool eol)
      {
        if (listener != null)
        {
          listener.a(direction, count, base.m[direction].a(count), data, eol);
        }
      }

      public override void cj(int direction, long count, Byte[] data)
      {
        if (listener != null)
        {
          listener.a(direction, count, base.m[direction].a(count), data, false);
        }
      }

      public override void ck(int direction)
      {
        if (listener != null)
        {
          listener.b(direction);
        }
      }

      public override void dv(int level, String text)
      {
        if (listener != null)
        {
          listener.b(level, text);
        }
      }

      /// <summary>
      /// LIST entries reach the listener with km as the uid, and UIDL entries below with a size of
      /// 0.
      /// </summary>
      public virtual void a(int number, int size)
      {
        if (listener != null)
        {
          listener.a(number, km, size);
        }
      }

      public virtual void a(int number, String uid)
      {
        if (listener != null)
        {
          listener.a(number, uid, 0);
        }
      }

      public override void ch(int direction, String text)
      {
        if (listener != null)
        {
          listener.a(direction, text);
        }
      }

      /// <summary>
      /// maxHeaders -1 means no limit. An empty name is a continuation: when headers exist and the
      /// count is not above the limit, its value goes to d() on headerList.c(). Otherwise a new
      /// header is stored only while fewer than maxHeaders exist. Example with maxHeaders 2: a
      /// third named header is not stored but is still forwarded, since the listener is notified in
      /// every case.
      /// </summary>
      public virtual void a(String name, String value)
      {
        if ((name.Length == 0) && headerList.a() > 0 && !(maxHeaders != -1 && headerList.a() > maxHeaders))
        {
          ((nsoftware.core.ipm80dz) headerList.c()).d(value);
        }
        else if (!((maxHeaders != -1) && (headerList.a() >= maxHeaders)))
        {
          headerList.a(new nsoftware.core.ipm80dz(name, value));
          // lastHeaderIndex follows only stored headers, so continuation rescans in av use the
          // last header kept.
          lastHeaderIndex = headerList.a() - 1;
        }

        if (listener != null)
        {
          listener.a(name, value);
        }
      }

      #endregion
      protected internal static Byte[] aaw = nsoftware.core.ipm80dl.e("+");
      protected internal static Byte[] aax = nsoftware.core.ipm80dl.e("STLS" + ko);
      /// <summary>
      /// Matched against stored header names when av rescans a continuation line.
      /// </summary>
      private static String toHeaderName = "TO";
      private static String ccHeaderName = "CC";
    }
    #pragma warning restore CS1591
}
