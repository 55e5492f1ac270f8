// Starts at the level that the first argument names (Level-0 without one) and carries out the
// commands read from standard input, one a line, printing the state after each.
Host host;
try {
	host = new Host(args.Length > 0 ? args[0] : "Level-0");
} catch (ArgumentException e) {
	Console.WriteLine(e.Message);
	return 1;
}
Console.WriteLine(host.Status());
string line;
while (!host.quit && (line = Console.ReadLine()) != null) {
	Console.WriteLine(host.Command(line));
}
return 0;
