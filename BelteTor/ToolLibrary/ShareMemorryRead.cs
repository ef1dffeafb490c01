/*
 * Receives length-prefixed messages from a named shared-memory block on a background thread. The
 * reader waits on the read semaphore, copies the message out and passes it to the callback. It
 * then releases the write semaphore, which lets the writing side place the next message. The
 * mapping, its address and length, and both semaphores are base-class fields; Free ends the loop.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ToolLibrary
{
    public class ShareMemorryRead : ShareMemorry
    {
        private ShareDataReadCallback _readCallBack;
        private Thread _threadRed;
        private bool _stop = false;

        private void Create(string writeName, string readName, string mappingName, ShareDataReadCallback readCallback)
        {
            _readCallBack = readCallback;

            // Named semaphores are system-wide; if this name already exists, it is opened and the
            // initial counts are ignored.
            _semaphoreWrite = new Semaphore(1, 1, writeName);
            _semaphoreRead = new Semaphore(0, 1, readName);

            IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
            // INVALID_HANDLE_VALUE backs the mapping with the page file, and a view size of 0 maps
            // the whole object.
            _handle = CreateFileMapping(INVALID_HANDLE_VALUE, 0, 4 /*PAGE_READWRITE*/, 0, _mapLength, mappingName);
            _address = MapViewOfFile(_handle, 0x0002 /*FILE_MAP_WRITE*/, 0, 0, 0);

            // New threads are foreground threads, so the process cannot exit until Free ends this
            // loop.
            _threadRed = new Thread(ThreadReceive);
            _threadRed.Start();
        }

        public void BeginMonitor(ShareDataReadCallback readCallback)
        {
            _readCallBack = readCallback;
            _threadRed = new Thread(ThreadReceive);
            _threadRed.Start();
        }

        private void ThreadReceive()
        {
            while (!_stop)
            {
                try
                {
                    _semaphoreRead.WaitOne();//wait for OnShareRecv signal
                    if (_stop) break;
                    byte[] buf = null;
                    int bufLen = 0;
                    // The prefix is little-endian: bytes 0x05, 0x00 mean five payload bytes
                    // starting at offset 2, and prefix plus payload must fit inside the mapping.
                    int headerLen = Marshal.ReadByte(_address) | (Marshal.ReadByte(_address, 1) << 8);
                    if (headerLen + 2 <= _mapLength)
                    {
                        ByteCopy(out buf, out bufLen, _address);// DataCopy._address
                    }

                    if (bufLen > 0)
                    {
                        _readCallBack?.Invoke(buf, bufLen);
                    }
                    else
                    {
                        DebugEx.DebugString("XProcessShareData", "Data Emptry, Error!");
                    }

                    // Released even when nothing was delivered, so the writer is not left waiting
                    // after an empty or oversized message.
                    _semaphoreWrite.Release();//set WaitForSingleObject
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    DebugEx.DebugString("XProcessShareData", "Receive Exception");
                }
            }
            DebugEx.DebugString("---------------> share memorry thread exit");
        }

        private static unsafe void ByteCopy(byte[] buf, IntPtr src)
        {
            fixed (byte* pd = buf)
            {
                byte* ps = (byte*)src.ToPointer();
                var pDest = pd;
                byte value;
                do
                {
                    *pDest++ = value = *ps++;
                } while (value != '\0');

            }
        }

        private static unsafe void ByteCopy(out byte[] buf, out int len, IntPtr src)
        {
            len = 0;
            byte* ps = (byte*)src.ToPointer();

            len = (*ps | (*(ps + 1) << 8));
            ps += 2;
            buf = new byte[len];

            fixed (byte* pd = buf)
            {
                var pDest = pd;

                for (int i = 0; i < len; i++)
                {
                    *pDest++ = *ps++;
                }
            }
        }

        public void Free()
        {
            // Releasing the read semaphore after setting _stop wakes the thread, which sees the
            // flag and leaves; Free then polls every 10 ms until the thread has stopped.
            _stop = true;
            if (_semaphoreWrite != null)
            {
                _semaphoreRead.Release();
            }

            if (_threadRed != null)
            {
                while (_threadRed.ThreadState != ThreadState.Stopped && _threadRed.ThreadState != ThreadState.Aborted)
                {
                    TimerEx.Delay(10);
                }
            }
        }
    }
}
