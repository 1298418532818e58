#!/usr/bin/env python3
# Writes files/images.ss in the layout PRINETOR/src/Image.cs reads: a blank 16x16 picture for
# every image name the programs use, the risk statement as placeholder text, and an empty tab skin
# set (so the quotation tabs are drawn as text). Name values are taken from the ImageNames enum.
import os, re, struct, zlib

here = os.path.dirname(os.path.abspath(__file__))
enum = re.search(r'enum ImageNames : short\s*\{([^}]*)\}', open(os.path.join(here, 'src', 'Image.cs'), encoding='utf-8').read()).group(1)
value = {n.strip(): i for i, n in enumerate(enum.split(',')) if n.strip()}

USED = ('TopWindowBackground MessageBoxBackground Icon BackgroundImage TableBackgroundImage TopWindowBgBackgroundImage '
        'LoginWindowIcon SoftKeyIcon TAB皮肤 TopWindow_Logo WindowBackground ClientIco RiskStatement Main_Open_Logo '
        'TopWindowBackgroundImage StatusBarBackgroundImage MainPageBackgroundImage1 MainPageBackgroundImage2 '
        'MainWindowBarQoutationBackgroundImage1 MainWindowBarQoutationBackgroundImage2 MainWindowRightShowImage '
        'MainWindowRightHideImage 清仓合同 框架背景 BoardIcon BoardTopBackground Logo1x20 BackgroundShipList').split()
RISK = '风险揭示书（占位文本）：正式的风险揭示内容由运营方提供，并替换本段文字。'

def chunk(kind, data):
    return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))

rows = b''.join(b'\0' + b'\xf0\xf0\xf0\xff' * 16 for _ in range(16))
png = (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', 16, 16, 8, 6, 0, 0, 0))
       + chunk(b'IDAT', zlib.compress(rows)) + chunk(b'IEND', b''))

# Blobs: 0 the picture (shared by every image record), 1 the text, 2 an empty keyed set.
blobs = [(1, png), (2, RISK.encode('utf-8')), (4, struct.pack('<H', 0))]
kind = {'RiskStatement': 1, 'TAB皮肤': 2}
table_len = 11 * len(USED)
offsets, pos = [], 8 + table_len
for _, data in blobs:
    offsets.append(pos)
    pos += len(data)
table = b''.join(struct.pack('<hBii', value[n], blobs[kind.get(n, 0)][0], offsets[kind.get(n, 0)], len(blobs[kind.get(n, 0)][1])) for n in USED)
with open(os.path.join(here, 'files', 'images.ss'), 'wb') as f:
    f.write(struct.pack('<ii', 0, table_len) + table + b''.join(d for _, d in blobs))
