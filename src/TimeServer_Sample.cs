/*
 * Asks a network time server over UDP on the NTP port, reads the transmit timestamp from the
 * 48-byte reply and turns it into a date nine hours ahead of UTC.
 */
using System;
using UnityEngine;
using System.Net;
using System.Net.Sockets;

public class TimeServer_Sample : MonoBehaviour
{
    public void Get_Time ()
    {
        var NtpData = new byte[48];
        NtpData[0] = 0x1B;

        var Addresses = Dns.GetHostEntry("time.windows.com").AddressList;
        var IpEndPoint = new IPEndPoint(Addresses[0], 123);

        using (var Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
        {
            Socket.Connect(IpEndPoint);
            // Receive waits at most 3000 ms before throwing.
            Socket.ReceiveTimeout = 3000;
            Socket.Send(NtpData);
            Socket.Receive(NtpData);
            Socket.Close();
        }

        ulong intpart = 0;
        ulong fractpart = 0;

        // Bytes 40–43 hold whole seconds since 1900 and bytes 44–47 the fraction, both big-endian,
        // hence the swaps below.
        intpart = BitConverter.ToUInt32(NtpData, 8 * 5);
        fractpart = BitConverter.ToUInt32(NtpData, 8 * 5 + 4);

        intpart = SwapEndianness(intpart);
        fractpart = SwapEndianness(fractpart);

        // The fraction counts 1/2^32 seconds, so ×1000 ÷ 2^32 gives milliseconds; a fraction of
        // 0x80000000 adds 500 ms.
        var milliseconds = (intpart * 1000ul) + ((fractpart * 1000ul) / 0x100000000ul);

        var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);

        DateTime setDateTime = networkDateTime.AddHours(9);

        string set_now = Convert.ToString(setDateTime).Substring(0, 10);
    }

    static uint SwapEndianness(ulong x)
    {
        // Reverses the four low bytes, e.g. 0x11223344 becomes 0x44332211; higher bits are
        // dropped.
        return (uint)(((x & 0x000000ff) << 24) +
                       ((x & 0x0000ff00) << 8) +
                       ((x & 0x00ff0000) >> 8) +
                       ((x & 0xff000000) >> 24));
    }
}
