using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public partial class APINetwork : Singleton<APINetwork> {
	#region Parameter

	/// <summary>
	/// Bearer token set by Login and sent with every later call; it stays unset until a login
	/// succeeds.
	/// </summary>
	[SerializeField]
	private string token;

	#endregion


	#region Const

	// GAME_SERVER_URL points the game at a server; the named address is the fallback.
	private static string urlServer = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://203.0.113.10";

	//----------------------______API PARAM_______---------------------//
	/// <summary>
	/// Post : Gửi tên người chơi để đăng ký. Tên người chơi là Username
	/// Tên thiết bị là Device
	/// </summary>
	private const string API_SignUp = "/api/v1/users";
	/// <summary>
	/// POST : Đăng nhập. Gớ API này để lấy token
	/// </summary>
	private const string API_Login = "/api/v1/login";
	/// <summary>
	/// POST : Lưu một unit id, yêu cầu truyền unit_id và type
	/// PUT : Cập nhật unit_id và type
	/// </summary>
	private const string API_Unit = "/api/v1/units";
	/// <summary>
	/// Delete : xoá tất cả unit của một user tương ứng với token
	/// </summary>
	private const string API_Delete_All_Units = "/api/v1/delete-all-units";
	/// <summary>
	/// GET : Lấy danh sách unit theo stage trả về
	/// </summary>
	private const string API_Get_Unit_For_Rent = "/api/v1/units-for-renting";
	/// <summary>
	/// POST : Cho người chơi khác mượn unit, truyền type là unit_id của unit, battle_status là có muốn nhận EXP không(1-Có 0-Không)
	/// </summary>
	private const string API_Rent_Unit = "/api/v1/rent-unit";
	/// <summary>
	/// GET : Lấy thông tin số stone (item 18) nhận được khi cho người khác mượn unit
	/// </summary>
	private const string API_Get_Unit_Rented = "/api/v1/get-rent-unit-infor-to-receive-coin";
	/// <summary>
	/// GET : Nhận item 18 khi cho người khác mượn unit
	/// </summary>
	private const string API_Get_Coin_Rent = "/api/v1/receive-coin";
	/// <summary>
	/// POST : Đổi tên player
	/// </summary>
	private const string API_Rename_User = "/api/v1/update-username";

	#endregion


	private void Start () {
	}


	#region API Team

	public void SignUp(string nameUser){
		WWWForm form = new WWWForm();
		form.AddField("username",nameUser);
		form.AddField("device",SystemInfo.deviceName);

		StartCoroutine(WaitResponseFromServer(urlServer + API_SignUp,form.data,null,delegate(string data) {
			LocalStorage.AccountId = JSON.Parse(data)["data"]["account_id"].Value;
			Login(LocalStorage.AccountId);
		},"POST"));
	}


	/// <summary>
	/// If login fails, the player signs up again under LocalStorage.UserName, and a successful
	/// sign-up calls Login once more with the new account id.
	/// </summary>
	public void Login(string accountId){
		WWWForm form = new WWWForm();
		form.AddField("account_id",accountId);

		StartCoroutine(WaitResponseFromServer(urlServer + API_Login,form.data,null,delegate(string data) {
			token = JSON.Parse(data)["data"]["token"].Value;
			// After login, every unit on the server is deleted and each occupied room is uploaded
			// again as a new unit (id 0, so POST). The new server ids are then saved locally.
			StartCoroutine(WaitResponseFromServer(urlServer + API_Delete_All_Units,null,token,delegate(string reponse) {
				foreach (RoomData room in LocalStorage.ListRoomData) {
					if(room.UnitID != 0){
						SaveUnit(room,1,0,delegate(int id) {
							// Assumes RoomID is 1-based and that ListRoomData is ordered by it.
							LocalStorage.ListRoomData[room.RoomID-1].UnitIDOnServer = id;
							LocalStorage.SaveRoomDataToLocalStorage();
						});
					}
				}
			},"GET"));
		},"POST",delegate {
			SignUp(LocalStorage.UserName);
		}));

	}

	/// <summary>
	/// UnitNewName must read "name+damage+hp"; for example "Ace+120+300" sends name Ace, damage
	/// 120, hp 300. A missing part or a non-number makes int.Parse or the index throw. UnitID is
	/// 1-based into ListUnitData.
	/// </summary>
	public void SaveUnit(RoomData roomData,int status,int idInServer,FuntionWithParamInt responseUnitIDServer = null){
		string[] data = roomData.UnitNewName.Split('+');
		WWWForm form = new WWWForm();
		form.AddField("type",roomData.UnitID);
		form.AddField("level",roomData.UnitLevel);
		form.AddField("level_skill",roomData.UnitLevelSkill);
		form.AddField("class",UnitData.TypeUnit(Singleton<LoadJsonGameData>.Instance.ListUnitData[roomData.UnitID-1].RentType));
		form.AddField("name",data[0]);
		form.AddField("normal_damage",int.Parse(data[1]));
		form.AddField("normal_hp",int.Parse(data[2]));
		form.AddField("status",status);

		string url;
		// Id 0 creates a unit with POST /units; any other id updates /units/{id} with PUT.
		if (idInServer == 0) {
			url = urlServer + API_Unit;
		} else {
			url = urlServer + API_Unit + "/" + idInServer.ToString();
		}

		StartCoroutine(WaitResponseFromServer(url,form.data,token,delegate(string responeData) {
			if (responseUnitIDServer != null) {
				responseUnitIDServer(JSON.Parse(responeData)["data"]["id"]);
			}

		},idInServer==0?"POST":"PUT"));
	}

	/// <summary>
	/// The id is sent both in the path and as the "type" form field.
	/// </summary>
	public void DeleteUnit(int idInServer){
		WWWForm form = new WWWForm();
		form.AddField("type",idInServer);

		StartCoroutine(WaitResponseFromServer(urlServer + API_Unit+"/"+idInServer,form.data,token,null,"DELETE"));
	}

	public void GetUnitsForRent(FuntionWithParamString showUnitForRent){
		// The current stage is sent as the last path segment.
		StartCoroutine(WaitResponseFromServer(urlServer+API_Get_Unit_For_Rent+"/" + LocalStorage.StageCurrent,null,token,delegate(string data) {
			if (showUnitForRent != null) {
				showUnitForRent(data);
			}
		},"GET",delegate {
			if (showUnitForRent != null) {
				// On failure the caller still gets a JSON object of the same shape, with an empty
				// data list.
				showUnitForRent("{\"data\":[]}");
			}
		}));
	}

	public void RentUnit(int idInServer,bool statusBattle){
		WWWForm form = new WWWForm();
		form.AddField("unit_id",idInServer);
		form.AddField("battle_status",statusBattle==true?1:0);
		StartCoroutine(WaitResponseFromServer(urlServer + API_Rent_Unit,form.data,token,null,"POST"));
	}

	public void GetCoinRentUnit(FuntionWithParamString callInforRent){
		string data = string.Empty;

		// The rent info is fetched first and kept, because the reward is counted from it once the
		// coin call returns.
		StartCoroutine(WaitResponseFromServer(urlServer+API_Get_Unit_Rented,null,token,delegate(string stringData) {
			data = stringData;

			// The coins are asked for once the rent info they are counted from has arrived.
			StartCoroutine(WaitResponseFromServer(urlServer+API_Get_Coin_Rent,null,token,delegate(string coinData) {
				// The server's value only decides whether a reward is given at all. It must be an
				// integer string, or the parse throws.
				int temp = int.Parse((string)JSON.Parse(coinData)["data"]);
				if (temp > 0) {
					temp = 0;
					JSONNode units = JSON.Parse(data)["data"];

					// Only the first three units count: 5 each with battle_status 1, otherwise 3.
					// For example, statuses 1,0,1,1 give 5+3+5 = 13. The callback runs only when
					// the server value is above 0.
					for (int i = 0; i < (units.Count > 3?3 : units.Count); i++) {
						temp += int.Parse(units[i]["battle_status"]) == 1? 5 : 3;
					}

					LocalStorage.StoneMoney += temp;
					Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();

					if (callInforRent != null) {
						callInforRent(data);
					}
				}
			},"GET"));
		},"GET"));
	}

	public void RenameUser(string newName){
		Debug.Log("call rename " + newName);
		WWWForm form = new WWWForm();
		form.AddField("username",newName);
		StartCoroutine(WaitResponseFromServer(urlServer + API_Rename_User,form.data,token,null,"POST"));
	}
	#endregion


	#region API Consize

	/// <summary>
	/// Polls once per frame and gives up after about 5 seconds of frame time. The handler runs only
	/// on a response with no error, no timeout and a 2xx status; every other outcome calls
	/// RequestFail if one was given, and otherwise nothing is reported.
	/// </summary>
	IEnumerator WaitResponseFromServer(string url,byte[] data,string keyToken,FuntionWithParamString handleDataResponse,string nameMethod,CallBack RequestFail = null){
		WWW www = SendRequestToSever(url,data,keyToken,nameMethod);

		float timeOut = 0;
		bool isTimeOut = false;

		while (!www.isDone && www.error == null) {
			timeOut += Time.deltaTime;
			if (timeOut > 5f) {
				Debug.LogError("##### Timeout to : " + url);
				isTimeOut = true;
				break;
			}
			yield return null;
		}

		if (www.error == null && !isTimeOut) {
			if (CheckCodeResponse(www)) {
				if (handleDataResponse != null) {
					handleDataResponse (www.text);
				}
			}else{
				if (RequestFail != null) {
					RequestFail();
				}
			}
		}else{
			if (RequestFail != null) {
				RequestFail();
			}
		}
	}

	WWW SendRequestToSever(string url,byte[] data,string keyToken,string nameMethod){

		WWW www = new WWW(url,data,CreateHeaderForRequest(keyToken,nameMethod));

		return www;
	}

	Dictionary<string,string> CreateHeaderForRequest(string token,string nameMethod){
		Dictionary<string,string> headers = new Dictionary<string, string>();

		headers.Add("Content-Type","application/x-www-form-urlencoded");
		// With no token yet, the value is just "Bearer " because concatenating null adds nothing.
		headers.Add("Authorization","Bearer "+ token);
		// WWW itself only sends GET (no body) or POST (with body), so PUT and DELETE reach the
		// server only through this header.
		headers.Add("X-HTTP-Method-Override",nameMethod);

		return headers;
	}

	bool CheckCodeResponse(WWW www){
		int code = 0;
		// Expects a status line such as "HTTP/1.1 200 OK": three parts, with the code second. A
		// line with fewer than three parts counts as a failure.
		string[] data = www.responseHeaders["STATUS"].Split(' ');
		if (data.Length >= 3) {
			if (int.TryParse (data [1], out code)) {
				
				if (code >= 200 && code < 300) {
					Debug.Log ("##### Request success");
					return true;
				} else {
					Debug.Log("##### Request fail");
				}

			}
		}

		return false;
	}
	#endregion
}
