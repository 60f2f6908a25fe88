// The start: launches the app on a stand-in phone, prints its screen, then plays the commands read from standard input.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WindowsPhone;

namespace Phone
{
    public static class Program
    {
        public static void Main()
        {
            var phone = new Emulator(System.IO.Path.Combine(AppContext.BaseDirectory, "phone"));
            phone.Launch();
            var shownMessages = Show(phone, 0);
            string line;
            while (phone.IsRunning && (line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 3);
                try
                {
                    FrameworkElement Element() => phone.Elements[int.Parse(words[1])];
                    switch (words[0])
                    {
                        case "tap": phone.Tap(Element()); break;
                        case "type": phone.Type((TextBox)Element(), words.Length > 2 ? words[2] : ""); break;
                        case "pick": phone.Pick((ListBox)Element(), int.Parse(words[2])); break;
                        case "back": phone.Back(); break;
                        case "wait": phone.Wait(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                        default: Console.WriteLine("commands: tap N, type N TEXT, pick N INDEX, back, wait SECONDS"); continue;
                    }
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is InvalidCastException)
                {
                    Console.WriteLine("cannot do that: " + line);
                    continue;
                }
                Console.WriteLine("> " + line);
                shownMessages = Show(phone, shownMessages);
            }
        }

        static int Show(Emulator phone, int shownMessages)
        {
            foreach (var message in phone.Messages.Skip(shownMessages)) Console.WriteLine(message);
            Console.WriteLine(phone.Screen());
            return phone.Messages.Count;
        }
    }
}
