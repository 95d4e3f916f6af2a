/*
 * Builds and sends a MIME message from a text body and a list of attached ipm80bo parts by passing
 * them to an ipm80dg encoder. cd starts the action: under the lock on w it checks that state is 0,
 * calls v and marks the action busy. It then prepares the message once through j and runs l(3).
 * Cleanup always follows: prepared is reset, any temporary file is deleted, and l(2) runs with
 * state back at 0. Preparation either writes the encoded body to a temporary file and hands its
 * path to ak, or encodes in memory and hands the text to base.d. Events are passed to the owner
 * only when the owner is an ipm80di.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.core
{

internal class ipm80hp : ipm80hi {

	/// <summary>
	/// Stays null unless the owner is an ipm80di. In that case every event override below does
	/// nothing.
	/// </summary>
	private ipm80di listener;

	private ipm80dg encoder;
	/// <summary>
	/// 0 means idle and 1 means a send is running. n() reports idle.
	/// </summary>
	private int state = 0;
    private string contentHeaders = ipm80h4.km;
    /// <summary>
    /// Set by PrepareMessage and cleared when the action ends. While it is set, d, c and
    /// PrepareMessage throw error 166.
    /// </summary>
    private bool prepared = false;
    private ipm80f tempFile = null;
    private ipm80i parts = new ipm80i();

    private int textEncoding = 1;
    private bool overrideFilename = false;

    public ipm80hp(object owner, object context) : base(owner, context)
	{
		if (owner is ipm80di)
		{
			listener = (ipm80di)owner;
		}
		encoder = new ipm80dg(null, context);
		encoder.c(1000);
		try
		{
		    // The encoder's first part is the text body. d writes to it and i reads it at index 0.
		    encoder.j().Add(new ipm80ef());
		}
		catch (ipm80o)
		{
		}
	}
    /// <summary>
    /// When setting.b() is true, the current value is returned as text after ipm80h4.km. Otherwise
    /// the value is read from the setting and stored. Names not handled here go to the base class.
    /// </summary>
    protected internal override string dk(ipm80f4 setting)
    {
        if (setting.a("MessageTextEncoding"))
        {
            if (setting.b())
            {
                return ipm80h4.km + textEncoding;
            }
            textEncoding = setting.g();
        }
        else if (setting.a("OverrideFilename"))
        {
            if (setting.b())
            {
                return ipm80h4.km + h();
            }
            b(setting.h());
        }
        else
        {
            return base.dk(setting);
        }
        return ipm80h4.km;
    }
    public void c(string fileName)
    {
        if (prepared)
        {
            throw new ipm80o(166, "Busy performing current action.");
        }
        a(new ipm80bo(fileName, "", (ipm80g)null, ""));
    }
    public override void cd()
    {
        RunAction(1);
    }
    public void k()
    {
        RunAction(0);
    }
    public bool n()
    {
        return state == 0;
    }
    protected internal override void cf()
    {
        if (parts != null) parts.Clear();
        base.cf();
    }
    protected internal virtual bool ad()
    {
        return true;
    }
    protected internal void j()
    {
        // Preparation happens at most once per action. ad() chooses the temporary-file path, and
        // it returns true here unless a subclass overrides it.
        if (!prepared) PrepareMessage(ad());
    }
    private void PrepareMessage(bool useTempFile)
    {
        ipm80i encoderParts;
        ipm80bo part;
        if (prepared)
        {
            throw new ipm80o(166, "Busy performing current action.");
        }
        encoder.f(1);
        encoderParts = encoder.j();
        // Attached parts are added after the text part. When overrideFilename is set, each part
        // first gets part.b(part.l()).
        for (int index = 0; index < m(); index++)
        {
            part = (ipm80bo)parts.d(index);
            if (overrideFilename)
            {
                part.b(part.l());
            }
            encoderParts.Add(part);
        }
        if (m() > 0)
        {
            // Temporary-file path: the encoder writes to the file, its headers go to
            // contentHeaders, base.d gets only the preamble, and ak gets the file path.
            if (useTempFile)
            {
                tempFile = ipm80f.a("ipw", "tmp");
                encoder.a(ipm80dl.f(tempFile.f()));
                encoder.e(3);
                contentHeaders = encoder.c();
                base.d(ipm80h4.ko + "This is a message encoded in MIME format." + ipm80h4.ko + ipm80h4.ko);
                ak(tempFile.f());
            }
            else
            {
                encoder.u();
                contentHeaders = encoder.c();
                // In-memory path: the encoded body from k() is converted with the charset from
                // s.e() and appended after the preamble.
                base.d(ipm80h4.ko + "This is a message encoded in MIME format." + ipm80h4.ko + ipm80h4.ko + ipm80dl.a(encoder.k(), ((ipm80h4)this).s.e()));
            }
        }
        else
        {
            // With no attached parts, the body is just the text part and ak gets ipm80h4.km.
            base.d(i());
            ak(ipm80h4.km);
        }
        prepared = true;
    }
    private void RunAction(int action)
    {
        int current;
        if (action == 0)
        {
            dn();
        }
        else if (action == 1)
        {
            object syncRoot;
            // The lock makes the state check and the state change one step, so a second concurrent
            // send fails with error 166 instead of starting.
            System.Threading.Monitor.Enter(syncRoot = ((ipm80h4)this).w);
            try
            {
                current = state;
                if (current != 0)
                {
                    throw new ipm80o(166, "Busy performing current action.");
                }
                v();
                state = action;
            }
            finally
            {
                System.Threading.Monitor.Exit(syncRoot);
            }
            try
            {
                // The finally block below runs even when preparation or l(3) throws, so the object
                // always returns to idle.
                j();
                l(3);
            }
            finally
            {
                prepared = false;
                if (tempFile != null)
                {
                    try
                    {
                        // A delete that fails is reported through g with error 304 instead of
                        // being thrown, and tempFile is cleared in either case.
                        tempFile.i();
                    }
                    catch (Exception)
                    {
                        ((ipm80h4)this).g(new ipm80o(304, "Could not delete temporary file \"" + tempFile.h() + "\"."));
                    }
                    tempFile = null;
                }
                System.Threading.Monitor.Enter(syncRoot = ((ipm80h4)this).w);
                try
                {
                    state = 0;
                    l(2);
                }
                finally
                {
                    System.Threading.Monitor.Exit(syncRoot);
                }
            }
        }
    }
    public override string ce()
    {
        // contentHeaders holds ipm80h4.km until a message is prepared, and afterwards it keeps the
        // encoder's last headers.
        return base.ce() + contentHeaders;
    }
    public ipm80i l()
    {
        return parts;
    }
    public int m()
    {
        return parts.a();
    }
    public bool h()
    {
        return overrideFilename;
    }
    public void b(bool value)
    {
        overrideFilename = value;
    }
    public void a(ipm80bo part)
    {
        parts.Add(part);
    }
    public string i()
    {
        try
        {
            // Any ipm80o thrown while reading the text part gives "".
            return ipm80dl.a(encoder.h(0), ((ipm80h4)this).s.e());
        }
        catch (ipm80o)
        {
            return "";
        }
    }
    public void d(string text)
    {
        string charset;
        if (prepared)
        {
            throw new ipm80o(166, "Busy performing current action.");
        }
        charset = ipm80dl.aae;
        // When the charset equals ipm80dl.aae, encoding 0 is used. Otherwise textEncoding is used
        // (1 by default), and the charset parameter is added only if the charset is not empty.
        if (ipm80dl.c(charset, ((ipm80h4)this).s.e()))
        {
            encoder.a(0, 0);
            encoder.e(0, "charset=\"" + ((ipm80h4)this).s.e() + "\"");
        }
        else
        {
            if (((ipm80h4)this).s.e().Length > 0)
            {
                encoder.e(0, "charset=\"" + ((ipm80h4)this).s.e() + "\"");
            }
            encoder.a(0, textEncoding);
        }
        encoder.c(0, "text/plain");
        // A null text stores ipm80h4.b. Other text is converted through s.a.
        encoder.a(0, text == null ? ipm80h4.b : ((ipm80h4)this).s.a(text));
    }
    public override void cg(string name, int index, string value, string extra)
    {
        if (listener != null) listener.a(name, index, value);
    }
    public override void ch(int code, string description)
    {
        if (listener != null) listener.b(code, description);
    }
    public override void ci(int index)
    {
        if (listener != null) listener.a(index);
    }
    public override void cj(int index, long count, byte[] data)
    {
        // The listener gets m[index].a(count), not the data array that was passed in.
        if (listener != null) listener.a(index, count, ((ipm80a7)this).m[index].a(count));
    }
    public override void ck(int index)
    {
        if (listener != null) listener.b(index);
    }
    public override void dv(int index, string text)
    {
        if (listener != null) listener.a(index, text);
    }
}

}
