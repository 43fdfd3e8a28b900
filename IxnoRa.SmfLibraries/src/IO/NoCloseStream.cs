/*
 * Wraps another stream so that disposing the wrapper leaves the wrapped stream open. TickRanges
 * hands it to BinaryReader and BinaryWriter, whose disposal would otherwise dispose the caller's
 * stream. Members forward to the wrapped stream, and after the wrapper is disposed most of them
 * throw ObjectDisposedException through CheckDisposed.
 */
using System;
using System.IO;

namespace IxnoRa.SmfLibraries.IO {
	internal class NoCloseStream: Stream {
		/// <summary>
		/// Set to null on Dispose, so the wrapper keeps no reference to the caller's stream
		/// afterwards.
		/// </summary>
		private Stream _baseStream;
		private bool _isDisposed;

		public NoCloseStream(Stream baseStream) {
			if (baseStream == null) {
				throw new ArgumentNullException("baseStream");
			}

			_baseStream = baseStream;
		}

		/// <summary>
		/// Guards the forwarding members: it throws ObjectDisposedException before _baseStream,
		/// which is null after Dispose, is touched.
		/// </summary>
		private void CheckDisposed() {
			if (_isDisposed) {
				throw new ObjectDisposedException("NotCloseStream");
			}
		}

		public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state) {
			CheckDisposed();
			return _baseStream.BeginRead(buffer, offset, count, callback, state);
		}

		public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state) {
			CheckDisposed();
			return _baseStream.BeginWrite(buffer, offset, count, callback, state);
		}

		public override bool CanRead {
			get {
				CheckDisposed();
				return _baseStream.CanRead;
			}
		}

		public override bool CanSeek {
			get {
				CheckDisposed();
				return _baseStream.CanSeek;
			}
		}

		public override bool CanTimeout {
			get {
				CheckDisposed();
				return _baseStream.CanTimeout;
			}
		}

		public override bool CanWrite {
			get {
				CheckDisposed();
				return _baseStream.CanWrite;
			}
		}

		/// <summary>
		/// Marks the wrapper as disposed and drops the reference without calling Close or Dispose
		/// on the wrapped stream, which stays open for its owner. Calling it a second time only
		/// repeats these assignments.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);

			_baseStream = null;
			_isDisposed = true;
		}

		public override int EndRead(IAsyncResult asyncResult) {
			CheckDisposed();
			return _baseStream.EndRead(asyncResult);
		}

		public override void EndWrite(IAsyncResult asyncResult) {
			CheckDisposed();
			_baseStream.EndWrite(asyncResult);
		}

		public override void Flush() {
			CheckDisposed();
			_baseStream.Flush();
		}

		public override long Length {
			get {
				CheckDisposed();
				return _baseStream.Length;
			}
		}

		public override long Position {
			get {
				CheckDisposed();
				return _baseStream.Position;
			}
			set {
				CheckDisposed();
				_baseStream.Position = value;
			}
		}

		public override int Read(byte[] buffer, int offset, int count) {
			CheckDisposed();
			return _baseStream.Read(buffer, offset, count);
		}

		public override int ReadByte() {
			return _baseStream.ReadByte();
		}

		public override int ReadTimeout {
			get {
				CheckDisposed();
				return _baseStream.ReadTimeout;
			}
			set {
				CheckDisposed();
				_baseStream.ReadTimeout = value;
			}
		}

		/// <summary>
		/// Seek and Position act directly on the wrapped stream, so its owner later sees the
		/// position reached through the wrapper.
		/// </summary>
		public override long Seek(long offset, SeekOrigin origin) {
			CheckDisposed();
			return _baseStream.Seek(offset, origin);
		}

		public override void SetLength(long value) {
			CheckDisposed();
			_baseStream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count) {
			CheckDisposed();
			_baseStream.Write(buffer, offset, count);
		}

		public override void WriteByte(byte value) {
			CheckDisposed();
			_baseStream.WriteByte(value);
		}

		public override int WriteTimeout {
			get {
				CheckDisposed();
				return _baseStream.WriteTimeout;
			}
			set {
				CheckDisposed();
				_baseStream.WriteTimeout = value;
			}
		}
	}
}
