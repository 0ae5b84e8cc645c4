#!/usr/bin/env python3
"""Writes the blank placeholder content (Content/**/*.xnb) for every asset the game loads. Run once; the results
are committed, so builds never run it. Fonts (DejaVu Sans) are built by MonoGame's content builder (run from a
folder where `dotnet tool install dotnet-mgcb --version 3.8.3` was done), the song by Debian's ffmpeg; the rest
is written here. Needs the built game (bin/) for MonoGame's own compiled BasicEffect."""
import os, re, struct, subprocess, glob, tempfile, shutil

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
src = "".join(open(f, encoding="utf-8-sig").read() for f in glob.glob(ROOT + "/src/**/*.cs", recursive=True))

def uleb(n):
    out = b""
    while True:
        b, n = n & 0x7F, n >> 7
        out += bytes([b | (0x80 if n else 0)])
        if not n:
            return out

def string(s):
    b = s.encode()
    return uleb(len(b)) + b

def xnb(path, readers, body):
    data = uleb(len(readers)) + b"".join(string(r) + struct.pack("<i", 0) for r in readers) + uleb(0) + uleb(1) + body
    full = os.path.join(ROOT, path + ".xnb")
    os.makedirs(os.path.dirname(full), exist_ok=True)
    with open(full, "wb") as f:
        f.write(b"XNBd\x05\x00" + struct.pack("<I", len(data) + 10) + data)

C = "Microsoft.Xna.Framework.Content."
names = lambda kind: set(re.findall(r'Load<%s>\((?:"" \+ )?@?"([^"]+)"\)' % kind, src))

for name in names("Texture2D"):  # a 1x1 dark pixel
    xnb(name, [C + "Texture2DReader"], struct.pack("<iIIII", 0, 1, 1, 1, 4) + bytes([24, 24, 32, 255]))
for name in names("TextureCube"):
    xnb(name, [C + "TextureCubeReader"], struct.pack("<iII", 0, 1, 1) + 6 * (struct.pack("<I", 4) + bytes([24, 24, 32, 255])))

sounds = set(re.findall(r'(?:SoundName|SelectionSound) = "([^"]+)"', src))
for name in sounds:  # 0.1 s of silence, 16-bit mono 22050 Hz
    fmt = struct.pack("<HHIIHHH", 1, 1, 22050, 44100, 2, 16, 0)
    pcm = bytes(4410)
    xnb("Content/Audio/" + name, [C + "SoundEffectReader"],
        struct.pack("<I", len(fmt)) + fmt + struct.pack("<I", len(pcm)) + pcm + struct.pack("<iii", 0, 0, 100))

music = re.search(r'BackGroundSound = "([^"]+)"', src).group(1)
ogg = os.path.join(ROOT, "Content", music + ".ogg")
os.makedirs(os.path.dirname(ogg), exist_ok=True)
subprocess.run(["ffmpeg", "-y", "-loglevel", "error", "-f", "lavfi", "-i", "anullsrc=r=22050:cl=mono", "-t", "2",
                "-c:a", "libvorbis", ogg], check=True)
xnb("Content/" + music, [C + "SongReader", C + "Int32Reader"], string(os.path.basename(ogg)) + uleb(2) + struct.pack("<i", 2000))

dll = open(glob.glob(ROOT + "/bin/*/net*/MonoGame.Framework.dll")[0], "rb").read()
start = dll.index(b"MGFX\n")  # the first of its compiled effects (MGFX version 10)
effect = dll[start:start + struct.unpack("<I", dll[start - 4:start])[0]]
for name in names("Effect"):
    xnb(name, [C + "EffectReader"], struct.pack("<I", len(effect)) + effect)

for kind, reader in [("Video", "Microsoft.Xna.Framework.Media.VideoPlaceholderReader"),
                     ("Scene", "SynapseGaming.LightingSystem.Core.SceneReader"),
                     ("SceneEnvironment", "SynapseGaming.LightingSystem.Core.SceneEnvironmentReader"),
                     ("SkinnedModel", "SgMotion.SkinnedModelReader")]:
    for name in names(kind):
        xnb(name if name.startswith("Content/") else "Content/" + name, [reader + ", CanyonViaduct"], b"")

# every model: one grey triangle (one bone, one mesh of one part, a BasicEffect)
f32 = lambda *v: struct.pack("<%df" % len(v), *v)
identity = f32(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1)
model = (struct.pack("<I", 1) + uleb(2) + string("root") + identity + b"\0" + struct.pack("<I", 0)
         + struct.pack("<I", 1) + uleb(2) + string("mesh") + b"\1" + f32(0, 0, 0, 1) + uleb(0) + struct.pack("<I", 1)
         + struct.pack("<iiii", 0, 3, 0, 1) + uleb(0) + uleb(1) + uleb(2) + uleb(3) + b"\1" + uleb(0))
vertices = struct.pack("<IIIiiI", 12, 1, 0, 2, 0, 0) + struct.pack("<I", 3) + f32(-1, 0, 0, 1, 0, 0, 0, 1, 0)
indices = b"\1" + struct.pack("<i", 6) + struct.pack("<3H", 0, 1, 2)
effect_data = string("") + f32(0.5, 0.5, 0.5, 0, 0, 0, 0, 0, 0, 16, 1) + b"\0"
model += uleb(3) + vertices + uleb(4) + indices + uleb(5) + effect_data
readers = [C + r for r in ("ModelReader", "StringReader", "VertexBufferReader", "IndexBufferReader", "BasicEffectReader")]
models = names("Model") | {"Content/BoundingBox/boundingbox_%d" % i for i in range(1, 13)}
for name in models:
    xnb(name, readers, model)

work = tempfile.mkdtemp()
shutil.copy("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", work)
lines = ["/outputDir:out", "/intermediateDir:obj", "/platform:DesktopGL", "/importer:FontDescriptionImporter",
         "/processor:FontDescriptionProcessor"]
fonts = {"MenuFont": 22, "BigFont": 40, "ScreenFont": 18, "FPSFont": 12, "hudFont": 24, "HowToPlay": 18}
for font, size in fonts.items():
    with open("%s/%s.spritefont" % (work, font), "w") as f:
        f.write('<?xml version="1.0"?><XnaContent xmlns:Graphics="Microsoft.Xna.Framework.Content.Pipeline.Graphics">'
                '<Asset Type="Graphics:FontDescription"><FontName>DejaVuSans.ttf</FontName><Size>%d</Size><Spacing>0</Spacing>'
                '<UseKerning>true</UseKerning><Style>Regular</Style><DefaultCharacter>?</DefaultCharacter><CharacterRegions>'
                '<CharacterRegion><Start>&#32;</Start><End>&#126;</End></CharacterRegion></CharacterRegions></Asset></XnaContent>' % size)
    lines.append("/build:%s.spritefont" % font)
open(work + "/c.mgcb", "w").write("\n".join(lines) + "\n")
subprocess.run(["dotnet", "mgcb", "/@:" + work + "/c.mgcb", "/workingDir:" + work], check=True)
os.makedirs(os.path.join(ROOT, "Content/Fonts"), exist_ok=True)
for font in fonts:
    shutil.copy("%s/out/%s.xnb" % (work, font), os.path.join(ROOT, "Content/Fonts", font + ".xnb"))
