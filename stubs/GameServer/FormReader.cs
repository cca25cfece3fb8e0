// Part of the game-server stand-in (not the real server): reads the form fields of a request, as
// Unity's WWWForm sends them (application/x-www-form-urlencoded or multipart/form-data), plus the
// query string.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// Collects a request's fields into one ordinal dictionary: query-string pairs first, then the
	/// body, whose fields replace query fields of the same name, as does any later duplicate. A
	/// multipart body is split on its boundary and each part's Content-Disposition name kept; any
	/// other body is decoded as URL-encoded UTF-8.
	/// </summary>
	public static class FormReader
	{
		public static Dictionary<string, string> Read(HttpListenerRequest req)
		{
			var form = new Dictionary<string, string>(StringComparer.Ordinal);
			string query = req.Url.Query;
			if (query.Length > 1) ParseUrlEncoded(query.Substring(1), form);

			if (!req.HasEntityBody) return form;
			byte[] body;
			using (var ms = new MemoryStream()) {
				req.InputStream.CopyTo(ms);
				body = ms.ToArray();
			}
			string type = req.ContentType ?? "";
			if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase)) {
				ParseMultipart(body, Boundary(type), form);
			} else {
				ParseUrlEncoded(Encoding.UTF8.GetString(body), form);
			}
			return form;
		}

		public static void ParseUrlEncoded(string text, Dictionary<string, string> form)
		{
			foreach (string pair in text.Split('&')) {
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
				form[key] = value;
			}
		}

		static string Boundary(string contentType)
		{
			foreach (string part in contentType.Split(';')) {
				string p = part.Trim();
				if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase)) {
					return p.Substring(9).Trim('"');
				}
			}
			return null;
		}

		static void ParseMultipart(byte[] body, string boundary, Dictionary<string, string> form)
		{
			if (string.IsNullOrEmpty(boundary)) return;
			// Latin-1 keeps one char per byte, so offsets stay valid; values are re-read as UTF-8.
			string text = Encoding.Latin1.GetString(body);
			string delimiter = "--" + boundary;
			int pos = text.IndexOf(delimiter, StringComparison.Ordinal);
			while (pos >= 0) {
				int start = pos + delimiter.Length;
				if (start + 2 <= text.Length && text.Substring(start, 2) == "--") break; // closing delimiter
				int next = text.IndexOf(delimiter, start, StringComparison.Ordinal);
				if (next < 0) break;
				string part = text.Substring(start, next - start);
				int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (headerEnd >= 0) {
					string headers = part.Substring(0, headerEnd);
					string value = part.Substring(headerEnd + 4);
					if (value.EndsWith("\r\n", StringComparison.Ordinal)) value = value.Substring(0, value.Length - 2);
					string name = FieldName(headers);
					if (name != null) form[name] = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(value));
				}
				pos = next;
			}
		}

		static string FieldName(string headers)
		{
			foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)) {
				if (!line.StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase)) continue;
				foreach (string item in line.Split(';')) {
					string t = item.Trim();
					if (t.StartsWith("name=", StringComparison.OrdinalIgnoreCase)) return t.Substring(5).Trim('"');
				}
			}
			return null;
		}
	}
}
