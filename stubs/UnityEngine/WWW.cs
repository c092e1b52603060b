// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Really fetches its URL (file:// from disk, http(s):// over the network) on a background
	/// task started at construction. A coroutine that yields it waits until isDone; the results
	/// wait for the fetch when read earlier.
	/// </summary>
	public class WWW : IAsyncStandIn
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task fetch;
		byte[] data;
		string failure;

		public WWW(string url)
		{
			fetch = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					{
						data = File.ReadAllBytes(new Uri(url).LocalPath);
						return;
					}
					using (HttpResponseMessage response = await client.GetAsync(url))
					{
						if (!response.IsSuccessStatusCode)
						{
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
							return;
						}
						data = await response.Content.ReadAsByteArrayAsync();
					}
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
			});
		}

		public bool isDone => fetch.IsCompleted;

		// Null on success.
		public string error
		{
			get
			{
				fetch.Wait();
				return failure;
			}
		}

		public byte[] bytes
		{
			get
			{
				fetch.Wait();
				return data ?? new byte[0];
			}
		}

		public string text => Encoding.UTF8.GetString(bytes);

		// A blank texture of the picture's size, read from the PNG or JPEG header; null when the bytes are no picture.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				if (b.Length >= 24 && b[0] == 137 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				{
					return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
				}
				// JPEG: walk the segments to the start of frame (SOF0 or SOF2).
				for (int i = 2; b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8 && i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
				{
					if (b[i + 1] == 0xC0 || b[i + 1] == 0xC2)
					{
						return new Texture2D(b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
					}
				}
				return null;
			}
		}
	}
}
