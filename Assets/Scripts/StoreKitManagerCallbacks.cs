/*
 * Stores a restore failure as Store.restoredTransactions 0 and completion as 1, ignoring both
 * string arguments.
 */
using UnityEngine;

public class StoreKitManagerCallbacks : MonoBehaviour
{
	public void restoreCompletedTransactionsFailed_Callback( string error )
	{		
		Store.restoredTransactions = 0;
	}
	public void restoreCompletedTransactionsFinished_Callback( string empty )
	{
		Store.restoredTransactions = 1;
	}
}
