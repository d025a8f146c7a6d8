#!/usr/bin/env python3
"""Lays out the built site for ASP.NET: bin/, web.config, PrecompiledApp.config and the markup files.

Usage: layout.py <site dir> <build output dir> <connection string> <Windows account> <Compile item files...>
The precompiled ASP.* classes (from the Compile items) are mapped to their virtual paths: pages as
httpHandlers in web.config, master pages and the application class as bin/*.compiled entries.
"""
import glob, os, re, shutil, sys
from xml.sax.saxutils import quoteattr

site, out, connection, user, sources = sys.argv[1], sys.argv[2], sys.argv[3], sys.argv[4], sys.argv[5:]
here = os.path.dirname(os.path.abspath(__file__))
repo = os.path.dirname(here)
asm = 'Ralvorix.Website'

shutil.rmtree(site, ignore_errors=True)
os.makedirs(os.path.join(site, 'bin'))
os.makedirs(os.path.join(site, 'App_Data'))
for f in glob.glob(os.path.join(out, '*.dll')):
    shutil.copy(f, os.path.join(site, 'bin'))

# [ASP.]<class> -> "~/path" : the first virtual path literal written after the class declaration.
pages = {}
for src in sources:
    text = open(src, encoding='utf-8-sig', errors='replace').read()
    ns = 'ASP.' if re.search(r'namespace\s+ASP\b', text) else ''
    for m in re.finditer(r'\bclass\s+(\w+_(?:aspx|master))\s*:', text):
        path = re.compile(r'"(~/[^"]+\.(?:aspx|master))"', re.I).search(text, m.end())
        if path:
            pages.setdefault(ns + m.group(1), path.group(1))

handlers, compiled = [], {}
for cls, path in sorted(pages.items(), key=lambda p: p[1]):
    if path.lower().endswith('.master'):
        compiled[cls] = (3, path)
    else:
        handlers.append('      <add verb="*" path=%s type=%s />' % (quoteattr(path[1:]), quoteattr('%s, %s' % (cls, asm))))
compiled['ASP.global_asax'] = (8, '~/global.asax')

for cls, (kind, path) in compiled.items():
    with open(os.path.join(site, 'bin', 'App_%s.compiled' % cls.replace('ASP.', '')), 'w') as f:
        f.write('<?xml version="1.0" encoding="utf-8"?>\n<preserve resultType="%d" virtualPath=%s hash="0" filehash="0" '
                'flags="110000" assembly="%s" type="%s">\n</preserve>\n' % (kind, quoteattr('/' + path[2:]), asm, cls))
with open(os.path.join(site, 'PrecompiledApp.config'), 'w') as f:
    f.write('<precompiledApp version="2" updatable="true"/>\n')

# Markup files: <part file> <virtual path>. The code-behind classes are in bin/, so CodeFile/CodeBehind go,
# as the precompiler does for an updatable site.
for line in open(os.path.join(here, 'markup.txt')):
    line = line.split('#')[0].split()
    if len(line) != 2:
        continue
    dest = os.path.join(site, line[1])
    os.makedirs(os.path.dirname(dest), exist_ok=True)
    text = open(os.path.join(repo, line[0]), encoding='utf-8-sig', errors='replace').read()
    text = re.sub(r'\s(?:CodeFile|CodeBehind)="[^"]*"', '', text, count=1, flags=re.I)
    # The console's library, which the markup registers as the assembly Workstation, is LS here.
    text = re.sub(r'Assembly="Workstation,[^"]*"', 'Assembly="LS"', text)
    open(dest, 'w', encoding='utf-8').write(text)

with open(os.path.join(here, 'web.config')) as f:
    config = f.read()
config = config.replace('$(ConnectionString)', quoteattr(connection)[1:-1]).replace('$(WindowsUser)', quoteattr(user)[1:-1]).replace('$(Handlers)', '\n'.join(handlers))
with open(os.path.join(site, 'web.config'), 'w') as f:
    f.write(config)
print('%d pages mapped in web.config, %d precompiled entries' % (len(handlers), len(compiled)))
