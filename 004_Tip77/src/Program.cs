/*
 * Prints the current time once a second on a separate thread until Enter is pressed, then asks the
 * loop to stop through a cancellation token it polls.
 */
using System;
using System.Threading;

namespace Tip77
{
    class Program
    {
        static void Main(string[] args)
        {
            //通过使用cancellationtokensource类中的cancellationtoken类成员来终止线程
            //使用CancellationTokenSource类可以取消某个操作,就取消动作通知CancellationToken
            //类的成员,所以要通过Cancellation类来终止线程（但不建议用这个方法来终止线程）
            //但在就按视频压缩这类场合可以使用这种方法来终止线程，或者是线程中某个方法
            //在长时间的执行过程中，因为一旦执行就不能终止，所以通过这种方法来实现这个效果
        
            Thread th;            
            CancellationTokenSource cts = new CancellationTokenSource();
            th = new Thread(() =>
            {
                while (true)
                {
                    // Polled once per pass, so the stop is seen up to about a second after Cancel.
                    if (cts.Token.IsCancellationRequested)
                    {
                        Console.WriteLine("线程被终止！");
                        return;
                    }
                    System.Console.WriteLine(System.DateTime.Now.ToString());
                    System.Threading.Thread.Sleep(1000);
                }

            });
            th.Start();
            System.Console.ReadLine();
            // The thread is foreground, so the process stays alive until the loop sees this and
            // returns.
            cts.Cancel();
        }
    }   
}
