/*
 * The shared-memory base of ShareMemorryRead and ShareMemorryWrite: the mapping handle and address,
 * its length and the two named semaphores that hand the buffer between the writer and the reader,
 * and the kernel32 calls that create and map it.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ToolLibrary
{
    public delegate void ShareDataReadCallback(byte[] buf, int len);

    public class ShareMemorry
    {
        protected Semaphore _semaphoreWrite;
        protected Semaphore _semaphoreRead;
        protected IntPtr _handle;
        protected IntPtr _address;
        protected uint _mapLength = 4096;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        protected static extern IntPtr CreateFileMapping(IntPtr hFile, int lpAttributes, uint flProtect, uint dwMaxSizeHi, uint dwMaxSizeLow, string lpName);

        [DllImport("kernel32.dll")]
        protected static extern IntPtr MapViewOfFile(IntPtr hFileMapping, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);
    }
}
