/*
 * Carries out the engine side of each service's requests and replies. Each request id travels out
 * with the backend call and comes back in the reply as RequestId. A completion uses that id to
 * remove the pending source from its service's concurrent dictionary. It then sets the task result
 * under that source's lock. A reply whose id is not in the dictionary, including a second reply
 * for the same id, is ignored. Requests such as reset, delete, mark-read and message-box status
 * send no id and have no completion.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Melralix.Models.CallBalance;
using Melralix.Models.Configuration;
using Melralix.Models.Common;
using Melralix.Models.Contact;
using Melralix.Models.Directory;
using Melralix.Models.Message;

/*
 * The engine side of the services: connectSignals ties each reply signal to its completion,
 * each *Task runs on the engine's event queue and starts the request, and each *Completion finds
 * the request by its id and completes its task with the engine's answer.
 */
namespace Melralix
{
	public partial class ContactsService
	{
		private void connectSignals()
		{
			// Each signal field is connected to one reply signal; until its reply arrives, the
			// matching request's task stays pending.
			m_listReceivedSignal.Connect(m_engine, EngineSignal.ContactListReceived);
			m_itemReceivedSignal.Connect(m_engine, EngineSignal.ContactReceived);
			m_addItemReceivedSignal.Connect(m_engine, EngineSignal.ContactAdded);
			m_editItemReceivedSignal.Connect(m_engine, EngineSignal.ContactEdited);
			m_deleteItemSignal.Connect(m_engine, EngineSignal.ContactDeleted);
		}

		private void fetchListTask(string taskId)
		{
			// taskId goes out with the request and returns as the reply's RequestId, which
			// fetchListCompletion uses to find the waiting source.
			m_engine.m_backend.ContactListGet(taskId);
		}

		private void fetchItemTask(GuidTaskParam<int> param)
		{
			m_engine.m_backend.ContactGet(param.Guid, param.Param);
		}

		private void addItemTask(GuidTaskParam<IContactItem> param)
		{
			m_engine.m_backend.ContactAdd(param.Guid, param.Param);
		}

		private void editItemTask(GuidTaskParam<IContactItem> param)
		{
			m_engine.m_backend.ContactEdit(param.Guid, param.Param);
		}

		private void deleteItemTask(GuidTaskParam<int> param)
		{
			m_engine.m_backend.ContactDelete(param.Guid, param.Param);
		}

		private unsafe void fetchListCompletion(std.RnValue* value)
		{
			// TryRemove both finds the source and retires its id, so only the first reply for an
			// id completes anything; TrySetResult leaves an already completed task untouched.
			if (m_fetchListCompletionSources.TryRemove((string)value->RequestId.Target, out ContactListSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((IEnumerable<IContactItem>)value->Result.Target);
		}

		/// <summary>
		/// Fetch and add replies both arrive as RoValue carrying one IContactItem, so they share
		/// completeItem and differ only in the dictionary searched.
		/// </summary>
		private unsafe void fetchItemCompletion(std.RoValue* value)
		{
			completeItem(m_fetchItemCompletionSources, value);
		}

		private unsafe void addItemCompletion(std.RoValue* value)
		{
			completeItem(m_addItemCompletionSources, value);
		}

		/// <summary>
		/// Edit and delete replies carry only a status, so they share completeStatus.
		/// </summary>
		private unsafe void editItemCompletion(std.MarshaledCallbackData* value)
		{
			completeStatus(m_editItemCompletionSources, value);
		}

		private unsafe void deleteItemCompletion(std.MarshaledCallbackData* value)
		{
			completeStatus(m_deleteItemCompletionSources, value);
		}

		private static unsafe void completeItem(System.Collections.Concurrent.ConcurrentDictionary<string, ContactItemSource> sources, std.RoValue* value)
		{
			if (sources.TryRemove((string)value->RequestId.Target, out ContactItemSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((IContactItem)value->Result.Target);
		}

		/// <summary>
		/// For example, a reply with RequestId "abc" and a boxed 404 completes the source stored
		/// under "abc" with HttpStatusCode.NotFound and removes that entry.
		/// </summary>
		internal static unsafe void completeStatus(System.Collections.Concurrent.ConcurrentDictionary<string, StatusCompletionSource> sources, std.MarshaledCallbackData* value)
		{
			if (sources.TryRemove((string)value->RequestId.Target, out StatusCompletionSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((HttpStatusCode)value->Result.Target);
		}
	}

	public partial class ConfigurationService
	{
		private void connectSignals()
		{
			m_configReceivedSignal.Connect(m_engine, EngineSignal.ConfigurationReceived);
		}

		private void fetchConfigTask(string taskId)
		{
			m_engine.m_backend.ConfigurationGet(taskId);
		}

		private unsafe void fetchConfigCompletion(std.VaValue* value)
		{
			// The reply's Result target is cast to IConfiguration.
			if (m_fetchConfigCompletionSources.TryRemove((string)value->RequestId.Target, out ConfigCompletionSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((IConfiguration)value->Result.Target);
		}
	}

	public partial class MissedCallService
	{
		private void connectSignals()
		{
			m_countRecievedSignal.Connect(m_engine, EngineSignal.MissedCallCountReceived);
		}

		private void fetchCountTask(string resultID)
		{
			m_engine.m_backend.MissedCallCountGet(resultID);
		}

		private void resetCountTask()
		{
			// No id is sent here, and no completion exists for a reset.
			m_engine.m_backend.MissedCallCountReset();
		}

		private unsafe void fetchCountCompletion(std.MissedCallCountResult* pSignal)
		{
			// The reply's Result is unboxed as an int count.
			if (m_fetchCountCompletionSources.TryRemove((string)pSignal->RequestId.Target, out FetchCountCompletion source))
				lock (source.@lock)
					source.completionSource.TrySetResult((int)pSignal->Result.Target);
		}
	}

	public partial class DirectoryService
	{
		private void connectSignals()
		{
			m_categoryReceivedSignal.Connect(m_engine, EngineSignal.DirectoryCategoriesReceived);
			m_listReceivedSignal.Connect(m_engine, EngineSignal.DirectoryListReceived);
			m_searchReceivedSignal.Connect(m_engine, EngineSignal.DirectorySearchReceived);
			m_typeReceivedSignal.Connect(m_engine, EngineSignal.DirectoryTypesReceived);
		}

		private void fetchCategoriesTask(string guid)
		{
			m_engine.m_backend.DirectoryCategoriesGet(guid);
		}

		private void fetchListTask(string guid)
		{
			m_engine.m_backend.DirectoryListGet(guid);
		}

		private void searchTask(SearchTaskParams searchParams)
		{
			// The search reply comes back on DirectorySearchReceived and is matched against
			// m_searchSources, not m_fetchListSources.
			m_engine.m_backend.DirectorySearch(searchParams.guid, searchParams.param1, searchParams.param2);
		}

		private void fetchTypesTask(string guid)
		{
			m_engine.m_backend.DirectoryTypesGet(guid);
		}

		private unsafe void fetchCategoriesCompletion(std.BusinessCategoryResult* data)
		{
			if (m_fetchCategorySources.TryRemove((string)data->RequestId.Target, out CategoryFetchSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((IEnumerable<IBusinessCategory>)data->Result.Target);
		}

		private unsafe void fetchListCompletion(std.DirectoryItemResult* data)
		{
			// List and search replies share the DirectoryItemResult layout and completeItems; each
			// looks up ids only in its own dictionary.
			completeItems(m_fetchListSources, data);
		}

		private unsafe void searchCompletion(std.DirectoryItemResult* data)
		{
			completeItems(m_searchSources, data);
		}

		private static unsafe void completeItems(System.Collections.Concurrent.ConcurrentDictionary<string, ItemFetchSource> sources, std.DirectoryItemResult* data)
		{
			if (sources.TryRemove((string)data->RequestId.Target, out ItemFetchSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((IEnumerable<IDirectoryItem>)data->Result.Target);
		}

		private unsafe void fetchTypesCompletion(std.BusinessTypeResult* data)
		{
			// The reply's Result target is cast to a list of IBusinessType.
			if (m_fetchTypeSources.TryRemove((string)data->RequestId.Target, out TypeFetchSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((IEnumerable<IBusinessType>)data->Result.Target);
		}
	}

	public partial class CallBalanceService
	{
		private void connectSignals()
		{
			m_balanceReceivedSignal.Connect(m_engine, EngineSignal.CallBalanceReceived);
		}

		private void fetchBalanceTask(string guid)
		{
			m_engine.m_backend.CallBalanceGet(guid);
		}

		private unsafe void fetchBalanceCompletion(std.CallBalanceResult* data)
		{
			// The reply's Result target is cast to a single ICallBalanceItem.
			if (m_fetchCompletionSources.TryRemove((string)data->RequestId.Target, out BalanceFetchSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((ICallBalanceItem)data->Result.Target);
		}
	}

	public partial class MessagesService
	{
		private void connectSignals()
		{
			m_itemsReceivedSignal.Connect(m_engine, EngineSignal.MessagesReceived);
		}

		private void fetchItemsTask(string guid)
		{
			m_engine.m_backend.MessagesGet(guid);
		}

		private void deleteMessageTask(int[] messageIDs)
		{
			// Delete, mark-read and message-box status calls pass no request id, so none of them
			// completes a task.
			m_engine.m_backend.MessagesDelete(messageIDs);
		}

		private void markReadTask(int[] messageIDs)
		{
			m_engine.m_backend.MessagesMarkRead(messageIDs);
		}

		private void messageBoxStatusSetTask(bool enabled, string welcomeMessage)
		{
			m_engine.m_backend.MessageBoxStatusSet(enabled, welcomeMessage);
		}

		private unsafe void fetchItemsCompletion(std.MessageItemResult* data)
		{
			// The reply's Result target is cast to a list of IMessageItem.
			if (m_fetchItemsCompletionSources.TryRemove((string)data->RequestId.Target, out ItemsFetchSource source))
				lock (source.@lock)
					source.completionSource.TrySetResult((IEnumerable<IMessageItem>)data->Result.Target);
		}
	}
}
