/*
 * Holds a growable byte buffer whose first length bytes are the content, while the array itself
 * may be larger. The a overloads replace the content, and b, d, c(String) and the number and byte
 * writers append through EnsureCapacity. Static helpers test prefix, suffix and equality and
 * search forward or backward for a byte pattern, and instance versions run them over the content.
 * Strings are converted with the encoding field, which b(String) can change.
 */
using System;
using System.IO;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  //A replacement for System.IO.MemoryStream.
  internal class ipm80ee
  {
    /// <summary>
    /// Capacity may exceed length; bytes past length are leftovers, not content.
    /// </summary>
    private byte[] buffer;
    private int length;
    private String encoding = ipm80dl.a().WebName;
    private bool collectOnGrow = false;
    private int initialSize;

    internal ipm80ee()
    {
      buffer = new byte[256];
      initialSize = -1;
    }

    internal ipm80ee b(String enc)
    {
      encoding = enc;
      return this;
    }

    internal void c()
    {
      length = 0;
      // The constructor sets initialSize to -1, so in that state only length is reset and the
      // array is kept.
      if (initialSize != -1 && buffer.Length != initialSize)
        buffer = new byte[initialSize];
    }

    internal ipm80ee a(byte[] data,int off,int len)
    {
      // The array is reused only when it is strictly longer than len; an equal or shorter one is
      // replaced by the result of ipm80dl.h.
      if (buffer != null && buffer.Length > len)
      {
        j2cs.ipm80h.a(data,off,buffer,0,len);
      }
      else
      {
        buffer = ipm80dl.h(data,off,len);
      }

      length = len;

      return this;
    }
    
    internal ipm80ee a(byte[] data,int len)
    {
      return a(data,0,len);
    }

    internal ipm80ee a(byte[] data)
    {
      return a(data,data.Length);
    }

    internal ipm80ee a(String s)
    {
      return a(ipm80dl.a(s,encoding));
    }

    internal ipm80ee e(byte[] data)
    {
      if (length == 0)
        return a(data);
      return d(data);
    }

    internal ipm80ee c(String s)
    {
      return d(ipm80dl.a(s,encoding));
    }

    internal ipm80ee d(byte[] data)
    {
      return b(data,0,data.Length);
    }

    internal ipm80ee b(byte[] data,int off,int len)
    {
      if (data != null)
      {
        // Here len is an end index, not a count: b(data, 2, 10) appends the 8 bytes data[2..9].
        // Null data appends nothing.
        int bufferLenNeeded = len - off;
        EnsureCapacity(bufferLenNeeded);
        j2cs.ipm80h.a(data,off,buffer,length,bufferLenNeeded);
        length += bufferLenNeeded;
      }
      return this;
    }

    internal ipm80ee e(int value)
    {
      return d(ipm80dl.d(value));
    }

    internal ipm80ee a(long value)
    {
      return d(ipm80dl.a(value,8));
    }

    internal ipm80ee a(byte value)
    {
      EnsureCapacity(1);
      buffer[length++] = value;
      return this;
    }
    internal ipm80ee a(int off,int removeLen)
    {
      // Removes the bytes from off up to, but not including, removeLen by shifting the tail down.
      // With length 10, a(2,5) moves bytes 5..9 to 2..6 and leaves length 7. Ranges that fail the
      // check change nothing.
      if (off >= 0 && off < removeLen && removeLen <= length)
      {
        j2cs.ipm80h.a(buffer,removeLen,buffer,off,length - removeLen);
        length -= removeLen - off;
      }
      return this;
    }
    internal ipm80ee c(int off)
    {
      // Removing from off to length truncates the content to off bytes.
      return a(off,length);
    }

    private void EnsureCapacity(int lenToAdd)
    {
      int newlen = length + lenToAdd;
      if (buffer.Length < newlen)
      {
        byte[] newBuffer;
        // Grows to 125% of the needed size: length 250 plus 10 bytes gives newlen 260 and a new
        // array of 325.
        newBuffer = new byte[newlen + (newlen / 4)];
        j2cs.ipm80h.a(buffer,0,newBuffer,0,length);
        buffer = newBuffer;

        if (collectOnGrow)
          System.GC.Collect();
      }
    }
    internal static bool d(byte[] data,byte[] pattern)
    {
      if (data.Length < pattern.Length)
        return false;
      for (int i = 0; i < pattern.Length; i++)
      {
        if (data[i] != pattern[i])
          return false;
      }
      return true;
    }
    internal static bool c(byte[] data,byte[] pattern)
    {
      if (data.Length < pattern.Length)
        return false;
      for (int i = 1; i <= pattern.Length; i++)
      {
        if (data[data.Length - i] != pattern[pattern.Length - i])
        {
          return false;
        }
      }
      return true;
    }

    internal static int b(byte[] data,byte[] pattern,int start,int end)
    {
      // limit is one past the last start index where the pattern still fits before end
      // (exclusive). With end 10 and a 3-byte pattern, limit is 8, so i reaches 7. An empty
      // pattern returns -1.
      int limit = end - pattern.Length + 1;
      if (pattern.Length == 0 || limit < 0)
        return -1;

      byte thebyte = pattern[0];

      for (int i = start; i < limit; i++)
      {
        if (data[i] == thebyte)
        {
          int j;
          for (j = 1; j < pattern.Length; j++)
            if (data[i + j] != pattern[j])
              break;
          if (j == pattern.Length)
            return i;
        }
      }
      return -1;

    }

    internal static int b(byte[] data,byte[] pattern)
    {
      return b(data,pattern,0,data.Length);
    }

    internal int b(byte[] pattern,int start)
    {
      return b(buffer,pattern,start,length);
    }

    internal int b(byte[] pattern)
    {
      return b(buffer,pattern,0,length);
    }

    internal static int a(byte[] data,byte[] pattern,int start,int end)
    {
      // start is the last index to look at, so it is moved back until the pattern fits: start 9
      // with a 3-byte pattern begins at 7. The scan stops above end, so c passes -1 to include
      // index 0.
      start -= (pattern.Length - 1);
      if (start < 0)
      {
        return -1;
      }

      byte thebyte = pattern[0];

      for (int i = start; i > end; i--)
      {
        if (data[i] == thebyte)
        {
          int j;
          for (j = 1; j < pattern.Length; j++)
            if (data[i + j] != pattern[j])
              break;
          if (j == pattern.Length)
            return i;
        }
      }
      return -1;
    }

    internal int c(byte[] pattern)
    {
      return a(buffer,pattern,length - 1,-1);
    }

    internal byte b(int off)
    {
      return buffer[off];
    }

    internal byte[] e()
    {
      byte[] ret = new byte[length];
      j2cs.ipm80h.a(buffer,0,ret,0,length);
      return ret;
    }

    internal byte[] b(int start,int end)
    {
      byte[] ret = new byte[end - start];
      j2cs.ipm80h.a(buffer,start,ret,0,end - start);
      return ret;
    }

    internal byte[] d(int start)
    {
      return b(start,length);
    }

    internal int a()
    {
      return length;
    }

    /// <summary>
    /// Returns the internal array itself, which may be longer than length; e returns a trimmed copy
    /// instead.
    /// </summary>
    internal byte[] d()
    {
      return buffer;
    }
    
    internal static bool a(byte[] data,byte[] other)
    {
      // Two nulls also compare as unequal.
      if (data == null || other == null || data.Length != other.Length)
        return false;
      for (int i = 0; i < data.Length; i++)
        if (data[i] != other[i])
          return false;
      return true;
    }

    public String f()
    {                  
      return ipm80dl.d(buffer,0,length);
    }
    
    public String c(int start,int end)
    {
      return ipm80dl.a(buffer,start,end - start,encoding);
    }

    public String b()
    {
      return ipm80dl.a(buffer,0,length,encoding);
    }
  }
}
