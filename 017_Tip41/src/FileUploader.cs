using System;
using System.Collections.Generic;
using System.Threading;

namespace Tip41
{
    /// <summary>
    /// Custom add/remove accessors keep subscription lock-free by swapping myEvent with
    /// Interlocked.CompareExchange.
    /// </summary>
    class FileUploader
    {
        // Tipo delegado a partir de EventHandler<FileUploadedEventArgs>
        private EventHandler<FileUploadedEventArgs> myEvent;

        // Declaramos el evento de la clase
        public event EventHandler<FileUploadedEventArgs> FileUploaded
        {
            // Definimos código de suscripción al evento de forma atómica
            add
            {
                EventHandler<FileUploadedEventArgs> eventoPublicado = myEvent;
                EventHandler<FileUploadedEventArgs> valorLeido;
                // Retry until no other thread changed myEvent between the read and the swap;
                // CompareExchange returns the value it actually found.
                do
                {
                    valorLeido = eventoPublicado;

                    // Delegate.Combine builds a new invocation list and leaves valorLeido
                    // unchanged, so a failed swap just retries from the fresh value.
                    EventHandler<FileUploadedEventArgs> valorDeseadoQueEsperabamos = (EventHandler<FileUploadedEventArgs>)Delegate.Combine(valorLeido, value);

                    // Método estático que reemplaza valor
                    eventoPublicado = Interlocked.CompareExchange(ref myEvent, valorDeseadoQueEsperabamos, valorLeido);
                    // Si valor leido y valor del evento son distintos           
                } while (eventoPublicado != valorLeido);
            }

            // Definimos los métodos de eliminación de eventos de forma atómica
            remove
            {
                EventHandler<FileUploadedEventArgs> eventoPublicado = myEvent;
                EventHandler<FileUploadedEventArgs> valorLeido;
                do
                {
                    valorLeido = eventoPublicado;

                    // Removing a handler that is not subscribed returns the list unchanged;
                    // removing the last one yields null.
                    EventHandler<FileUploadedEventArgs> valorDeseadoQueEsperabamos = (EventHandler<FileUploadedEventArgs>)Delegate.Remove(valorLeido, value);

                    eventoPublicado = Interlocked.CompareExchange(ref myEvent, valorDeseadoQueEsperabamos, valorLeido);  
                } while (eventoPublicado != valorLeido);
            }
        }

        public void Upload()
        {
            FileUploadedEventArgs eventArgs = new FileUploadedEventArgs()
            {
                FileProgress = 100
            };

            // Starting at 100 and decrementing before raising, handlers see 99 down to 0, exactly
            // 100 calls.
            while (eventArgs.FileProgress > 0)
            {
                // Disminuimos en uno la propiedad
                eventArgs.FileProgress -= 1; //  => 100 - 1 => 99 - 1 => 98... 0

                // Invocamos al evento si tiene alguna suscripción
                if (myEvent != null)
                {
                    // The same eventArgs instance is reused, so a handler that keeps it will later
                    // see a changed FileProgress.
                    myEvent(this, eventArgs);
                }
            }
        }
    }

    class FileUploadedEventArgs : EventArgs
    {
        private int _fileProgress;

        public int FileProgress
        {
            get { return _fileProgress; }
            set { _fileProgress = value; }
        }
    }
}
