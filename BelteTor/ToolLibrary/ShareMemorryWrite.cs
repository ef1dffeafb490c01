/*
 * Writer side of the shared-memory handshake. Each call prefixes the payload with a 2-byte
 * little-endian length and waits on the write semaphore. It then copies the message into the
 * mapping and releases the read semaphore so the reader thread picks it up.
 */
using System;
using System.Threading;

namespace ToolLibrary
{
    public class ShareMemorryWrite : ShareMemorry
    {
        public void WriteData(byte[] buf)
        {
            try
            {
                byte[] newBuf = new byte[2 + buf.Length];
                newBuf[0] = (byte)(buf.Length & 0xFF);
                newBuf[1] = (byte)(buf.Length >> 8);

                Buffer.BlockCopy(buf, 0, newBuf, 2, buf.Length);
                // Blocks until the reader has consumed the previous message.
                _semaphoreWrite.WaitOne();

                // A message must be strictly shorter than the mapping; a larger one is dropped,
                // and the write semaphore is given back so later writes do not hang.
                if (newBuf.Length < _mapLength)
                {
                    CopyByte2Memory(newBuf, _address);
                    _semaphoreRead.Release();
                }
                else
                {
                    _semaphoreWrite.Release();
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                Console.WriteLine("不存在系统信号量!");
            }
        }

        /// <summary>
        /// The header carries len while the whole buf is copied, so the reader takes only the first
        /// len bytes: a 10-byte buf with len 4 writes 12 bytes and delivers 4.
        /// </summary>
        public void WriteData(byte[] buf, int len)
        {
            try
            {
                byte[] newBuf = new byte[2 + buf.Length];
                newBuf[0] = (byte)(len & 0xFF);
                newBuf[1] = (byte)(len >> 8);

                Buffer.BlockCopy(buf, 0, newBuf, 2, buf.Length);
                _semaphoreWrite.WaitOne();

                if (newBuf.Length < _mapLength)
                {
                    CopyByte2Memory(newBuf, _address);
                    _semaphoreRead.Release();
                }
                else
                {
                    _semaphoreWrite.Release();
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                Console.WriteLine("不存在系统信号量!");
            }
        }

        private static unsafe void CopyByte2Memory(byte[] byteSrc, IntPtr dst)
        {
            fixed (byte* pSrc = byteSrc)
            {
                byte* pDest = (byte*)dst.ToPointer();
                byte* pCpySrc = pSrc;
                for (int i = 0; i < byteSrc.Length; i++)
                {
                    *pDest = *pCpySrc;
                    pDest++;
                    pCpySrc++;
                }
            }
        }
    }

}
