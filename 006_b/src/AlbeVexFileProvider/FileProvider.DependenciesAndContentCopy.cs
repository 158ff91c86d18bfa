/*
 * Builds the pieces an iOS file provider extension uses to create its dependency set, to copy a
 * local file into the virtual file system and to look up a file provider item as an async result.
 * Each class is an FSharpFunc or closure that keeps its captured values in public fields, and the
 * async ones are chained through AsyncPrimitives.MakeAsync and Bind. For a write, WriteFileData
 * opens the named store file through the core client's VFS. UsingStream then scopes that stream
 * with Using, CopyLocalFile copies the file at the URL's path into it, and DisposeFileStream
 * closes the local file once the copy finishes. For a lookup, GetItemRequest takes success,
 * failure and cancel continuations and passes the system's GetItem answer to GetItemCallback, and
 * ReturnItemBinder with BindItemClosure turn an item back into an async.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using FileProvider;
using static WelsaRen.CoreTypes;
using static WelsaRen.Dependencies;
using static WelsaRen.Streams;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using SoldeVia;
namespace AlbeVexFileProvider
{
	internal static partial class FileProvider
	{
		/// <summary>
		/// Predicate that returns false for every string, null included, because Invoke never reads
		/// its argument; its shared Instance fills one of the Dependencies slots in
		/// CreateDependencies.
		/// </summary>
		[Serializable]
		internal sealed class AlwaysFalse : FSharpFunc<string, bool>
		{
			[DebuggerNonUserCode]
			internal AlwaysFalse()
			{

			}

			public override bool Invoke(string s)
			{
				return false;
			}

			internal static readonly AlwaysFalse Instance = new AlwaysFalse();
		}

		/// <summary>
		/// Creates a Dependencies for the given StringStorage and fills every other slot with a
		/// fixed shared instance or constant, so two calls differ only in the storage passed in.
		/// </summary>
		[Serializable]
		internal sealed class CreateDependencies : FSharpFunc<StringStorage, Dependencies>
		{
			[DebuggerNonUserCode]
			internal CreateDependencies()
			{

			}

			public override Dependencies Invoke(StringStorage storage)
			{
				// The constructor arguments are positional, so reordering them would hand an
				// instance to the wrong slot; the storage is the only value taken from the caller.
				Dependencies result = new Dependencies(
					storage,
					MachineNameProvider.Instance,
					NotificationIgnorer.Instance,
					NoFileSystemResolver.Instance,
					EmptyStringProvider.Instance,
					StringIgnorer.Instance,
					AlwaysFalse.Instance,
					DeviceType.iOSFileProvider,
					""
				);
				return result;
			}

			internal static readonly CreateDependencies Instance = new CreateDependencies();
		}

		/// <summary>
		/// Last step of a curried printer: it forwards the int to the function left after the
		/// string was applied.
		/// </summary>
		[Serializable]
		internal sealed class PrintIntArg : FSharpFunc<int, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<int, Unit> inner;

			[DebuggerNonUserCode]
			internal PrintIntArg(FSharpFunc<int, Unit> inner)
			{
				this.inner = inner;
			}

			public override Unit Invoke(int value)
			{
				return inner.Invoke(value);
			}
		}

		/// <summary>
		/// Applies the string to the curried printer and wraps what is left in PrintIntArg, so
		/// Invoke("a") followed by Invoke(3) ends up as curried("a")(3).
		/// </summary>
		[Serializable]
		internal sealed class PrintStringIntArgs : FSharpFunc<string, FSharpFunc<int, Unit>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<int, Unit>> curried;

			[DebuggerNonUserCode]
			internal PrintStringIntArgs(FSharpFunc<string, FSharpFunc<int, Unit>> curried)
			{
				this.curried = curried;
			}

			public override FSharpFunc<int, Unit> Invoke(string value)
			{
				FSharpFunc<int, Unit> rest = this.curried.Invoke(value);
				return new PrintIntArg(rest);
			}
		}

		/// <summary>
		/// Async body that completes at once with unit and does no work.
		/// </summary>
		[Serializable]
		internal sealed class ReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerNonUserCode]
			internal ReturnUnit()
			{

			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				// Unit is represented by null here, so this reports success with no payload.
				return AsyncActivation<Unit>.Success(ctxt, null);
			}

			internal static readonly ReturnUnit Instance = new ReturnUnit();
		}

		/// <summary>
		/// Each call builds a new async around the shared ReturnUnit, giving an async that only
		/// succeeds.
		/// </summary>
		[Serializable]
		internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			[DebuggerNonUserCode]
			internal EmptyAsync()
			{

			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				return AsyncPrimitives.MakeAsync<Unit>(ReturnUnit.Instance);
			}

			internal static readonly EmptyAsync Instance = new EmptyAsync();
		}

		/// <summary>
		/// Runs computation and then passes its unit result to binder within the same activation,
		/// so an exception in computation skips binder.
		/// </summary>
		[Serializable]
		internal sealed class BindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal BindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
			}
		}

		[Serializable]
		internal sealed class PrintStringArg : FSharpFunc<string, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, Unit> inner;

			[DebuggerNonUserCode]
			internal PrintStringArg(FSharpFunc<string, Unit> inner)
			{
				this.inner = inner;
			}

			public override Unit Invoke(string value)
			{
				return inner.Invoke(value);
			}
		}

		[Serializable]
		internal sealed class PrintTwoStringArgs : FSharpFunc<string, FSharpFunc<string, Unit>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, Unit>> curried;

			[DebuggerNonUserCode]
			internal PrintTwoStringArgs(FSharpFunc<string, FSharpFunc<string, Unit>> curried)
			{
				this.curried = curried;
			}

			public override FSharpFunc<string, Unit> Invoke(string value)
			{
				FSharpFunc<string, Unit> rest = this.curried.Invoke(value);
				return new PrintStringArg(rest);
			}
		}

		/// <summary>
		/// Continuation run after the copy completes; it closes the local FileStream and finishes
		/// with an empty async.
		/// </summary>
		[Serializable]
		internal sealed class DisposeFileStream : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public FileStream localFile;

			[DebuggerNonUserCode]
			internal DisposeFileStream(FileStream localFile)
			{
				this.localFile = localFile;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				// Disposing here rather than inside CopyLocalFile keeps the file open until the
				// asynchronous copy has read it; closing it earlier would make the copy read a
				// closed stream.
				this.localFile.Dispose();
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		/// <summary>
		/// Sequences the copy async with DisposeFileStream, in the same bind shape as BindUnit.
		/// </summary>
		[Serializable]
		internal sealed class BindCopy : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal BindCopy(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
			}
		}

		/// <summary>
		/// Body of the Using scope in UsingStream: it fills storeStream from the file at url, or
		/// only logs when there is no URL.
		/// </summary>
		[Serializable]
		internal sealed class CopyLocalFile : FSharpFunc<IStream, FSharpAsync<Unit>>
		{
			public global::Foundation.NSUrl url;

			public string fileName;

			[DebuggerNonUserCode]
			internal CopyLocalFile(global::Foundation.NSUrl url, string fileName)
			{
				this.url = url;
				this.fileName = fileName;
			}

			public override FSharpAsync<Unit> Invoke(IStream storeStream)
			{
				// A null URL means there is nothing on disk to copy, so the store stream is left
				// unwritten, a message is logged and an empty async is returned; the enclosing
				// Using still disposes the stream.
				if (!object.Equals(this.url, null))
				{
					PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>> format = new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("Initializing Data: %s %s");
					FSharpFunc<string, FSharpFunc<string, Unit>> printer = PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(Console.Out, format);
					// InvokeFast applies both curried arguments in one call, so the line printed
					// is the file name followed by the URL path, for example "Initializing Data:
					// a.txt /tmp/a.txt".
					FSharpFunc<string, string>.InvokeFast<Unit>(new PrintTwoStringArgs(printer), this.fileName, this.url.Path);
					// File.OpenRead throws if the path is missing or unreadable, and this happens
					// before any copy async is built.
					FileStream localFile = File.OpenRead(this.url.Path);
					// The copy reads from the local file and writes into the stored stream storeStream,
					// which is the direction this extension needs when filling a stored file from
					// disk.
					FSharpAsync<Unit> copy = ((IStream)new WelsaRen.StreamExtensions.SystemStreamStream(localFile, null)).CopyToAsync(storeStream, null, null, null, null, null);
					DisposeFileStream disposeLocal = new DisposeFileStream(localFile);
					// MakeAsync wraps BindCopy, so no bytes move until the returned async runs,
					// and disposal follows the copy.
					return AsyncPrimitives.MakeAsync<Unit>(new BindCopy(copy, disposeLocal));
				}
				PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> noDataFormat = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("No Data To Write: %s");
				PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, noDataFormat).Invoke(this.fileName);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		/// <summary>
		/// Ties the store stream's lifetime to the copy: Using disposes storeStream once the async
		/// from CopyLocalFile ends, whether it succeeds, fails or takes the no-data branch.
		/// </summary>
		[Serializable]
		internal sealed class UsingStream : FSharpFunc<IStream, FSharpAsync<Unit>>
		{
			public global::Foundation.NSUrl url;

			public string fileName;

			[DebuggerNonUserCode]
			internal UsingStream(global::Foundation.NSUrl url, string fileName)
			{
				this.url = url;
				this.fileName = fileName;
			}

			public override FSharpAsync<Unit> Invoke(IStream storeStream)
			{
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<IStream, Unit>(storeStream, new CopyLocalFile(this.url, this.fileName));
			}
		}

		/// <summary>
		/// Waits for the VFS open to yield a store stream and hands that stream to the UsingStream
		/// binder, turning an IStream async into a unit async.
		/// </summary>
		[Serializable]
		internal sealed class BindOpenFile : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<IStream> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<IStream, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal BindOpenFile(FSharpAsync<IStream> computation, FSharpFunc<IStream, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind<Unit, IStream>(ctxt, this.computation, this.binder);
			}
		}

		/// <summary>
		/// Starts the write chain; because it takes unit, it can serve as the continuation of a
		/// unit async.
		/// </summary>
		[Serializable]
		internal sealed class WriteFileData : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public global::Foundation.NSUrl url;

			public ICoreClient<CoreModel, CoreMsg> coreClient;

			public string fileName;

			[DebuggerNonUserCode]
			internal WriteFileData(global::Foundation.NSUrl url, ICoreClient<CoreModel, CoreMsg> coreClient, string fileName)
			{
				this.url = url;
				this.coreClient = coreClient;
				this.fileName = fileName;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				// The store file is opened by the same fileName that CopyLocalFile logs, and
				// coreClient.Model is read when Invoke runs, not when this object is built.
				FSharpAsync<IStream> openStore = this.coreClient.Model.VFS.OpenFile(this.fileName);
				FSharpFunc<IStream, FSharpAsync<Unit>> writeContents = new UsingStream(this.url, this.fileName);
				return AsyncPrimitives.MakeAsync<Unit>(new BindOpenFile(openStore, writeContents));
			}
		}

		/// <summary>
		/// Binds one unit async to a unit continuation, in the same shape as BindUnit and BindCopy.
		/// </summary>
		[Serializable]
		internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal BindUnitContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
			}
		}

		/// <summary>
		/// Closure that holds the success and failure continuations and adapts them to the native
		/// (item, error) completion handler.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Closure)]
		[Serializable]
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class GetItemCallback
		{
			public FSharpFunc<global::FileProvider.INSFileProviderItem, Unit> onSuccess;

			public FSharpFunc<Exception, Unit> onFailure;

			public GetItemCallback(FSharpFunc<global::FileProvider.INSFileProviderItem, Unit> onSuccess, FSharpFunc<Exception, Unit> onFailure)
			{
				this.onSuccess = onSuccess;
				this.onFailure = onFailure;
			}

			internal void Invoke(global::FileProvider.INSFileProviderItem item, global::Foundation.NSError error)
			{
				// The error is checked first, so an error that comes with a non-null item still
				// goes to onFailure, with the NSError's text as the message.
				if (!object.Equals(error, null))
				{
					Exception failure = new Exception(error.ToString());
					this.onFailure.Invoke(failure);
					return;
				}
				else
				{
					// No error but also no item still counts as failure, so onSuccess only
					// receives a non-null item.
					if (object.Equals(item, null))
					{
						Exception failure = new Exception("Item null");
						this.onFailure.Invoke(failure);
						return;
					}
					this.onSuccess.Invoke(item);
					return;
				}
			}
		}

		/// <summary>
		/// Its tupled argument of success, error and cancel continuations has the shape that
		/// FSharpAsync.FromContinuations supplies, so it can turn the callback-based GetItem into
		/// an async.
		/// </summary>
		[Serializable]
		internal sealed class GetItemRequest : FSharpFunc<Tuple<FSharpFunc<global::FileProvider.INSFileProviderItem, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
		{
			public FileProviderClass @this;

			public string ogPath;

			[global::System.Diagnostics.DebuggerNonUserCode]
			internal GetItemRequest(FileProviderClass @this, string ogPath)
			{
				this.@this = @this;
				this.ogPath = ogPath;
			}

			public override Unit Invoke(Tuple<FSharpFunc<global::FileProvider.INSFileProviderItem, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
			{
				FSharpFunc<global::FileProvider.INSFileProviderItem, Unit> onSuccess = tupledArg.Item1;
				FSharpFunc<Exception, Unit> onFailure = tupledArg.Item2;
				FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
				// The returned progress object is not kept or observed, and the cancellation
				// callback onCancel is never invoked, so a cancelled lookup reaches the caller only if
				// the system reports it as an error.
				global::Foundation.NSProgress progress = ((global::FileProvider.INSFileProviderReplicatedExtension)this.@this).GetItem(this.ogPath, null, new Action<global::FileProvider.INSFileProviderItem, global::Foundation.NSError>(new GetItemCallback(onSuccess, onFailure).Invoke));
				// Returns null, the unit value; the item itself arrives later through
				// GetItemCallback, not through this return.
				return null;
			}
		}

		/// <summary>
		/// Async body that completes at once with the captured item.
		/// </summary>
		[Serializable]
		internal sealed class ReturnItem : FSharpFunc<AsyncActivation<global::FileProvider.INSFileProviderItem>, AsyncReturn>
		{
			public global::FileProvider.INSFileProviderItem item;

			[DebuggerNonUserCode]
			internal ReturnItem(global::FileProvider.INSFileProviderItem item)
			{
				this.item = item;
			}

			public override AsyncReturn Invoke(AsyncActivation<global::FileProvider.INSFileProviderItem> ctxt)
			{
				return AsyncActivation<global::FileProvider.INSFileProviderItem>.Success(ctxt, this.item);
			}
		}

		/// <summary>
		/// Binder that wraps an item in an async that completes at once, so binding with it passes
		/// the item through unchanged.
		/// </summary>
		[Serializable]
		internal sealed class ReturnItemBinder : FSharpFunc<global::FileProvider.INSFileProviderItem, FSharpAsync<global::FileProvider.INSFileProviderItem>>
		{
			[DebuggerNonUserCode]
			internal ReturnItemBinder()
			{

			}

			public override FSharpAsync<global::FileProvider.INSFileProviderItem> Invoke(global::FileProvider.INSFileProviderItem item)
			{
				return AsyncPrimitives.MakeAsync<global::FileProvider.INSFileProviderItem>(new ReturnItem(item));
			}

			internal static readonly ReturnItemBinder Instance = new ReturnItemBinder();
		}

		[Serializable]
		internal sealed partial class BindItemClosure : FSharpFunc<AsyncActivation<global::FileProvider.INSFileProviderItem>, AsyncReturn>
		{
			/// <summary>
			/// The async that produces the item to bind.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<global::FileProvider.INSFileProviderItem> computation;

			/// <summary>
			/// The continuation that receives that item and returns the next async.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<global::FileProvider.INSFileProviderItem, FSharpAsync<global::FileProvider.INSFileProviderItem>> binder;

			[DebuggerNonUserCode]
			internal BindItemClosure(FSharpAsync<global::FileProvider.INSFileProviderItem> computation, FSharpFunc<global::FileProvider.INSFileProviderItem, FSharpAsync<global::FileProvider.INSFileProviderItem>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			/// <summary>
			/// Runs computation and passes its item to binder; when binder is ReturnItemBinder, the
			/// result yields the same item the computation produced.
			/// </summary>
			public override AsyncReturn Invoke(AsyncActivation<global::FileProvider.INSFileProviderItem> ctxt)
			{
				return AsyncPrimitives.Bind(ctxt, computation, binder);
			}
		}
	}
}
