/*
 * Extension helpers for the workflow layer: running an async callback over a list one item at a
 * time, adding items to any collection one by one, copying a stream's bytes into an array, and two
 * string wrappers that hand their input to one template engine instance, shared by every call, for
 * template filling and HTML stripping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace BLL.Workflow.Helper
{
    public static class ExtentionMethods
    {
        /// <summary>
        /// Awaits each callback before starting the next, so calls run in list order and never
        /// overlap; changing the list while this runs makes the list enumerator throw.
        /// </summary>
        public static async Task ForEachAsync<T>(this List<T> list, Func<T, Task> func)
        {
            foreach (var value in list)
            {
                await func(value);
            }
        }

        /// <summary>
        /// Calls the destination's own Add for every item, so duplicates are kept or dropped as
        /// that collection decides.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> destination,
            IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                destination.Add(item);
            }
        }

        /// <summary>
        /// Reads the whole stream from its start, whatever its current position, or from the current
        /// position when the stream cannot seek. The original position is put back afterwards when
        /// the stream can seek.
        /// </summary>
        public static byte[] ToArray(this Stream s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            if (!s.CanRead)
            {
                throw new ArgumentException("Stream cannot be read");
            }

            // optimization
            MemoryStream ms = s as MemoryStream;
            if (ms != null)
            {
                return ms.ToArray();
            }

            if (!s.CanSeek)
            {
                using (MemoryStream copy = new MemoryStream())
                {
                    s.CopyTo(copy);
                    return copy.ToArray();
                }
            }

            long originalPosition = s.Position;

            if (originalPosition != 0)
            {
                s.Seek(0, SeekOrigin.Begin);
            }

            byte[] buffer = new byte[s.Length];

            int totalBytesRead = 0;
            int bytesRead;

            // Read may return fewer bytes than asked for, so the loop keeps reading at the running
            // offset until the buffer is full or Read returns zero.
            while (totalBytesRead < buffer.Length
                && (bytesRead = s.Read(buffer, totalBytesRead, buffer.Length - totalBytesRead)) > 0)
            {
                totalBytesRead += bytesRead;
            }

            s.Seek(originalPosition, SeekOrigin.Begin);

            return buffer;
        }

        /// <summary>
        /// Created once when the type is first used and shared by both string wrappers below.
        /// </summary>
        private static readonly RazorTemplateEngine TemplateEngine = new RazorTemplateEngine();

        /// <summary>
        /// Fills the Razor template with the model's fields.
        /// </summary>
        public static string RazorParse(this string body, object model)
        {
            return TemplateEngine.RazorParse(body, model);
        }

        public static string HTMLStripper(this string body)
        {
            return TemplateEngine.HTMLStripper(body);
        }

    }
}
