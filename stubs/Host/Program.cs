// The program's start on this machine: plays the Android device for meinhaushalt.Maui (see Device.cs)
// and reads its commands from the console.
using Host;

var device = new Device(Console.In, Console.Out);
device.Start();
device.Run();
