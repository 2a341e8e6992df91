// Stand-in for the MiniJSON decoder, through System.Text.Json: objects as Hashtable, arrays as
// ArrayList, then string, double, bool or null; null for text that isn't JSON.
using System.Collections;
using System.Linq;
using System.Text.Json;

public static class MiniJSON {
	public static object jsonDecode(string json) {
		try {
			using (var document = JsonDocument.Parse(json)) return decode(document.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object decode(JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			var table = new Hashtable();
			foreach (var p in e.EnumerateObject()) table[p.Name] = decode(p.Value);
			return table;
		case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(decode).ToList());
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}
}
