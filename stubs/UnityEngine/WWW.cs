// Stand-in for Unity's WWW: a real HTTP GET (System.Net.Http). `yield return www` resumes once
// the answer is in; the frame waits for it, so runs stay repeatable.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		string _text = "";

		public WWW(string url)
		{
			task = Fetch(url);
		}

		/// <summary>The answer's body ("" until done or on failure).</summary>
		public string text { get { return task.IsCompleted ? _text : ""; } }
		public override bool keepWaiting { get { task.Wait(); return false; } }

		async Task Fetch(string target)
		{
			try
			{
				using (var response = await client.GetAsync(target).ConfigureAwait(false))
					_text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			}
			catch (Exception) { }
		}
	}
}
