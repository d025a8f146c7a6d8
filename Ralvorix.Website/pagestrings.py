#!/usr/bin/env python3
"""Writes the Win32 string resource (type 101, name 101) that the precompiled pages write their literal HTML from.

That HTML is lost. Each block the built pages name (WriteUTF8ResourceString / CreateResourceBasedLiteralControl with
an offset and a size) gets the placeholder "[string <offset>]", padded with spaces to its size. The pages of several
App_Web assemblies share this one resource, so a block may also show the placeholder of a block that starts inside it.
Usage: pagestrings.py <output .res> <source files...>
"""
import re, struct, sys

out, sources = sys.argv[1], sys.argv[2:]
call = re.compile(r'(?:WriteUTF8ResourceString|CreateResourceBasedLiteralControl)\([^,()]*,\s*(\d+),\s*(\d+)')
blocks = sorted({(int(o), int(n)) for src in sources
                 for o, n in call.findall(open(src, encoding='utf-8-sig', errors='replace').read())})
data = bytearray(b' ' * max([o + n for o, n in blocks] + [4]))
for o, n in blocks:
    text = ('[string %d]' % o).encode()[:n]
    data[o:o + len(text)] = text
data += b'\0' * (-len(data) % 4)

def entry(body, kind, name):
    # RESOURCEHEADER: sizes, type and name as ordinals, version, memory flags, language, version, characteristics.
    return struct.pack('<II', len(body), 32) + struct.pack('<HHHH', 0xFFFF, kind, 0xFFFF, name) + \
        struct.pack('<IHHII', 0, 0x30, 0, 0, 0) + body

with open(out, 'wb') as f:
    f.write(entry(b'', 0, 0) + entry(bytes(data), 101, 101))
