// The host's part: builds the scene, then runs the commands read from standard input.
string line;
var scene = new Scene();
while ((line = System.Console.ReadLine()) != null) {
    scene.Command(line);
}
