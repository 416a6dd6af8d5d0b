/*
 * Wraps one server reply. It comes either from a raw HTTP code and text, or from parsed JSON whose
 * "header" gives status, status_param and error_code and whose "data" object is kept as a
 * dictionary. The JSON constructor sets the code to OK and the text to null. Header fields default
 * to 0 when absent, and Data stays null without a "data" key. ToString doubles the braces to print
 * literal ones, for example "{status:0,status_param:0,error_code:0}".
 */
using System.Collections.Generic;
using System.Net;
using pot;

// サーバーからの返却値
public class ServerResult
{
    private int _response_code;
    private string _response_text;

    // header
    private int status = 0;
    private int status_param = 0;
    private int error_code = 0;

    // param
    private Dictionary<string, object> data = null;

	public ServerResult(int code, string text)
	{
		_response_code = code;
		_response_text = text;
	}

    // Json形式の結果
    public ServerResult(Dictionary<string, object> json)
    {
		_response_code = (int)HttpStatusCode.OK;
		_response_text = null;

		if(json.ContainsKey("header"))
        {
            Dictionary<string, object> header = json["header"] as Dictionary<string, object>;
            {	
				status = JsonValue.get(header,"status",status);
				status_param = JsonValue.get(header,"status_param",status_param);
				error_code = JsonValue.get(header,"error_code",error_code);
            }
        }
        
        if (json.ContainsKey("data"))
        {
            data = json["data"] as Dictionary<string, object>;
        }
    }

    // Responceの状態
    public int response_code { get {return _response_code;} }
    public string error { get {return _response_text;} }


    // 各種プロパティ
    public int Status { get { return status; } }
    public int StatusParam { get { return status_param; } }
    public int ErrorCode { get { return error_code; } }
    public Dictionary<string, object> Data { get { return data; } }

	public override string ToString ()
	{
		return string.Format ("{{status:{0},status_param:{1},error_code:{2}}}",status,status_param,error_code);
	}
}
