using System;
namespace System
{
    /// <summary>
    /// Helper Class to create "more" sequential Guids.
    /// </summary>
    public static class SequentialGuid
    {
        public static Guid NewGuid() 
		{ 
            // We start with a fresh Guid 
            var Bin = Guid.NewGuid().ToByteArray(); 
            // Only the last six bytes are replaced, so the leading random bytes still keep values
            // unique within the same tick.
            DateTime Tstamp = new DateTime(1900, 1, 1); 
            DateTime Now = DateTime.Now; 
            // Replacing the last 6 bytes with the current timestamp bytes, to ensure the order
            TimeSpan Msecs = new TimeSpan(Now.Ticks - Tstamp.Ticks); 
            TimeSpan BaseMsecs = Now.TimeOfDay; 
 
            byte[] Days = BitConverter.GetBytes(Msecs.Days); 
            // Time of day is stored in roughly 3.33 ms units, so a full day needs about 25.9
            // million steps and fits in four bytes.
            byte[] MSecs = BitConverter.GetBytes((long)(BaseMsecs.TotalMilliseconds / 3.333333)); 
            Array.Reverse(Days); 
            Array.Reverse(MSecs); 
            // Days are counted from 1900 and reversed to big-endian, so the two low-order bytes
            // come first; they cycle about every 179 years.
            Array.Copy(Days, Days.Length - 2, Bin, Bin.Length - 6, 2); 
            Array.Copy(MSecs, MSecs.Length - 4, Bin, Bin.Length - 4, 4);
             
            return new Guid(Bin); 
		} 
    }
}
