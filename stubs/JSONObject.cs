// Stand-in for the JSONObject helper (outside code) that ZaltevikAccountDataManager uses: only the members
// it calls, the parsing handed to System.Text.Json. Text that is not JSON gives an object with no fields.
using System.Text.Json;

public class JSONObject {

	public float n;
	public string str;

	private JsonElement mElement;

	public JSONObject(string _text) {
		try {
			using (JsonDocument document = JsonDocument.Parse(_text ?? string.Empty)) {
				init(document.RootElement.Clone());
			}
		} catch (JsonException) {
		}
	}

	private JSONObject(JsonElement _element) {
		init(_element);
	}

	private void init(JsonElement _element) {
		mElement = _element;
		if (_element.ValueKind == JsonValueKind.Number) {
			n = _element.GetSingle();
		} else if (_element.ValueKind == JsonValueKind.String) {
			str = _element.GetString();
		}
	}

	public bool HasField(string _name) {
		JsonElement field;
		return mElement.ValueKind == JsonValueKind.Object && mElement.TryGetProperty(_name, out field);
	}

	public JSONObject GetField(string _name) {
		JsonElement field;
		if (mElement.ValueKind == JsonValueKind.Object && mElement.TryGetProperty(_name, out field)) {
			return new JSONObject(field);
		}
		return null;
	}
}
