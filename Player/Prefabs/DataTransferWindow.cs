using UnityEngine;

/// <summary>The backup window (DataTransferWindow) that the Options window makes as its own child.</summary>
public static class DataTransferWindowPrefab
{
	/// <summary>The message, Yes and Close (btnsStep1), then Close alone (btnsStep2).</summary>
	public static GameObject Build()
	{
		GameObject window = Ui.Prefab("DataTransferWindow");
		DataTransferWindow transfer = window.AddComponent<DataTransferWindow>();
		transfer.txtMessage = Ui.Text("txtMessage", window.transform, "要备份数据并发行引继ID和引继码吗？");
		transfer.btnsStep1 = Ui.Node("btnsStep1", window.transform);
		Ui.Button("YesButton", transfer.btnsStep1.transform, transfer.OnClickYes);
		Ui.Button("CloseButton", transfer.btnsStep1.transform, transfer.OnClickClose);
		transfer.btnsStep2 = Ui.Node("btnsStep2", window.transform);
		Ui.Button("CloseButton", transfer.btnsStep2.transform, transfer.OnClickClose);
		transfer.btnsStep2.SetActive(false);
		return window;
	}
}
