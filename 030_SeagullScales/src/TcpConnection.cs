/*
 * Connects to a scale over TCP and pushes received bytes to DataReceived subscribers from a
 * background thread. OpenConnection resolves the host, keeps the first address that accepts a
 * connection and starts the receive loop; Send and CloseConnection use the same lock around the
 * socket. The loop reads up to 4096 bytes at a time and passes each chunk to every handler
 * asynchronously. It stops when _stopReceivingData is set or a SocketException occurs.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Seagull.Scales
{
	public class TcpConnection : IScaleConnection
	{
		public TcpConnection(){
		}
		
		/// <summary>
		/// Stops any earlier receive thread by setting the flag and waiting up to 5 seconds, then
		/// starts a new background thread, which cannot keep the process alive on exit.
		/// </summary>
		void CreateReceiveDataThread(){
			lock(_receiveDataThreadSyncObject){
				if(_threadDataReceive != null){
					_stopReceivingData = true;
					if(_threadDataReceive.IsAlive){
						_threadDataReceive.Join(5000);
					}
					_threadDataReceive = null;
				}
				_stopReceivingData = false;
				_threadDataReceive = new Thread(new ThreadStart(DoReceiveScaleData));
				_threadDataReceive.IsBackground = true;
				_threadDataReceive.Start();
			}
		}
		
		void DoReceiveScaleData(){
			byte[] buffer = new byte[4096];
			try{
				while(!_stopReceivingData){
					int bytesCount = _socket.Receive(buffer, System.Net.Sockets.SocketFlags.None);
					if(bytesCount > 0){
						// Holds the same lock as the add and remove accessors, so the handler list
						// cannot change during dispatch.
						lock(eventSyncObject){
							if(_dataReceivedEvent != null){
								foreach (Delegate d in _dataReceivedEvent.GetInvocationList()){
									EventHandler<ScaleDataReceivedEventArgs> del=(EventHandler<ScaleDataReceivedEventArgs>)d;
									// Handlers run asynchronously; the event args copy the
									// bytes, so this loop can reuse its buffer.
									del.BeginInvoke(this, new ScaleDataReceivedEventArgs(buffer, bytesCount), null, null);
								}
							}
						}
					}
				}
			}catch(ThreadAbortException){
			}catch(SocketException){
			}
		}
		
		private event EventHandler<ScaleDataReceivedEventArgs> _dataReceivedEvent;
		public event EventHandler<ScaleDataReceivedEventArgs> DataReceived {
			add {
				lock(eventSyncObject){
					_dataReceivedEvent += value;
				}
			}
			remove {
				lock(eventSyncObject){
					_dataReceivedEvent -= value;
				}
			}
		}

		#region IScaleConnection Members

		public void OpenConnection(PortSettings settings) {
			lock(_tcpPortSyncObject){
				// Cleared first so that, if every address fails, the null check below raises the
				// error.
				_socket = null;
				
				TcpPortSettings tcpSettings = settings as TcpPortSettings;
				System.Net.IPHostEntry hostInfo = Dns.GetHostEntry(tcpSettings.HostNameOrIpAddress);
				foreach(IPAddress address in hostInfo.AddressList){
					IPEndPoint endPoint = new IPEndPoint(address, tcpSettings.PortNumber);
					Socket tempSocket=new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
					
					try{
						tempSocket.Connect(endPoint);
					}catch{
						// A failed connect closes that socket and moves on to the next resolved
						// address.
						if(tempSocket != null){
							tempSocket.Close();
						}
						continue;
					}
					
					if(tempSocket.Connected){
						_socket = tempSocket;
						
						// Create the receive data thread
						CreateReceiveDataThread();
						break;
					} else {
						tempSocket.Close();
					}
				}
				
				// Throw exception if no connection was made
				if(_socket == null){
					string errorMessage = System.String.Format("Cannot connect to host: {0}, port: {1}", tcpSettings.HostNameOrIpAddress, tcpSettings.PortNumber);
					throw new TcpPortConnectionException(errorMessage);
				}
			}
		}
		
		public void CloseConnection() {
			lock(_tcpPortSyncObject){
				// Stop the receive scale data thread
				_stopReceivingData = true;
				
				if(_socket != null){
					// Close socket
					_socket.Close();
					_socket = null;
				}
			}
		}
		
		public void Send(byte[] data, int startIndex, int count) {
			lock(_tcpPortSyncObject){
				// Does nothing when no connection is open.
				if(_socket != null){
					_socket.Send(data, startIndex, count, System.Net.Sockets.SocketFlags.None);
				}
			}
		}

		#endregion
		
		#region Nested type: TcpPortConnectionException
		public class TcpPortConnectionException: ApplicationException {
			public TcpPortConnectionException(string message):base(message){}
		}
		#endregion
		
		private Socket _socket=null;
		private object _tcpPortSyncObject=new object();
		private object eventSyncObject=new object();

		private Thread _threadDataReceive=null;
		private object _receiveDataThreadSyncObject=new object();
		/// <summary>
		/// Marked volatile so the receive thread sees a stop request written by another thread
		/// without taking a lock.
		/// </summary>
		private volatile bool _stopReceivingData=false;
	}
}
